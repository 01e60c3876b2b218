/*
 * Button wrapper that adds only a serialized image reference to the base.
 */
using UnityEngine;
using UnityEngine.UI;

public class PlayBtnCtrl : UIButtonCtrlBase
{
    [SerializeField]
    private Image _image = null;

    public override void SetActive(bool _isActive)
    {
        base.SetActive(_isActive);
    }
}
