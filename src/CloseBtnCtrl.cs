/*
 * Button wrapper that labels itself with the localized Skip text in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class CloseBtnCtrl : UIButtonCtrlBase
{
    private void Awake()
    {
        SetBtnText(GameTools.GetTermTranslation("Skip"));
    }

    public override void SetActive(bool _isActive)
    {
        base.SetActive(_isActive);
    }
}
