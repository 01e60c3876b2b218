/*
 * Localized start button positioned by orientation. SetSrcPosition stores the portrait and
 * landscape positions, and SetActive records whether to centre and reapplies the position.
 */
using UnityEngine;
using UnityEngine.UI;

public class StartBtnCtrl : UIButtonCtrlBase
{
    private Vector3 m_portraitVec3;
    private Vector3 m_portraitCneterVec3;

    private Vector3 m_landscapeVec3;
    private Vector3 m_landscapeCneterVec3;

    private bool m_lastCenter;

    private void Awake()
    {
        SetBtnText(GameTools.GetTermTranslation("StartGame"));
    }

    /// <summary>
    /// This overloads the base SetActive rather than overriding it, so a call through a
    /// UIButtonCtrlBase reference skips repositioning.
    /// </summary>
    public void SetActive(bool _isActive, bool isCenter = false)
    {
        m_lastCenter = isCenter;

        RefreshButtonStyle();
        base.SetActive(_isActive);
    }

    public void RefreshButtonStyle()
    {
        // Until SetSrcPosition has run, every stored position is zero.
        if (ScreenMonitorManager.Instance.CurrentOrientation == ScreenMonitorManager.OrientationType.Portrait)
        {
            transform.localPosition = m_lastCenter ? m_portraitCneterVec3 : m_portraitVec3;
        }
        else
        {
            transform.localPosition = m_lastCenter ? m_landscapeCneterVec3 : m_landscapeVec3;
        }
    }

    public void SetSrcPosition(Vector3 _portraitPosition, Vector3 _landscapePosition)
    {
        m_portraitVec3 = _portraitPosition;
        m_portraitCneterVec3 = new Vector3(0, m_portraitVec3.y, m_portraitVec3.z);

        m_landscapeVec3 = _landscapePosition;
        // Centring only zeroes x in portrait, because the landscape centre equals the landscape
        // position.
        m_landscapeCneterVec3 = m_landscapeVec3;
    }
}
