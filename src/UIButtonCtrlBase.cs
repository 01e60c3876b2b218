/*
 * Shared base for wrappers around a Button and its optional label Text. It gives derived controls
 * null-tolerant labelling, activation and click enabling.
 */
using UnityEngine;
using UnityEngine.UI;


public abstract class UIButtonCtrlBase : MonoBehaviour
{
    [SerializeField]
    protected Button m_button;
    [SerializeField]
    protected Text m_text;

    public virtual void SetBtnText(string _msg)
    {
        // Buttons without a label silently ignore text.
        if (m_text != null)
        {
            m_text.text = _msg;
        }
    }

    public virtual void SetActive(bool _isActive)
    {
        if (gameObject.activeSelf != _isActive)
        {
            gameObject.SetActive(_isActive);
        }
    }

    public virtual void SetButtonEnabled(bool _enabled)
    {
        // Disabling the component leaves the button visible but stops it handling clicks.
        m_button.enabled = _enabled;
    }
}
