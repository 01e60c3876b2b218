/*
 * Localized spin-again button whose label moves to the horizontal centre when its image is hidden.
 */
using UnityEngine;
using UnityEngine.UI;

public class AgainBtnCtrl : UIButtonCtrlBase
{
    [SerializeField]
    private GameObject m_image = null;

    private Vector3 m_srcTextVec3;
    private Vector3 m_hideTextVec3;

    private void Awake()
    {
        SetBtnText(GameTools.GetTermTranslation("SpinAgain"));
        
        m_srcTextVec3 = m_text.transform.localPosition;
        // Zeroing x centres the text once the image is hidden, while y and z keep the original
        // offset.
        m_hideTextVec3 = new Vector3(0, m_srcTextVec3.y, m_srcTextVec3.z);
    }

    public void SetImageState(bool _isShow)
    {
        m_image.SetActive(_isShow);
        m_text.transform.localPosition = _isShow ? m_srcTextVec3 : m_hideTextVec3;
    }

    public override void SetActive(bool _isActive)
    {
        base.SetActive(_isActive);
    }
}
