/*
 * Controls the prompt popup. SetTips fills the view and wraps each button action so the popup
 * hides after the action runs. Text tips with content close themselves three seconds after being
 * shown.
 */
using UISystem;
using UnityEngine;

/// <summary>
/// 提示彈窗
/// </summary>
public class PopupController : UIViewController {

	System.Action m_rightButtonDelegate;
	System.Action m_leftButtonDelegate;
	#region [功能接口]

	/// <summary>
	/// SetTips
	/// </summary>
	public void SetTips(PopupStyle _tipsStyle, string _Content, bool _isOneButton = true, string _rightBtnText = "Ok", System.Action _rightBtnDelegate = null, string _leftBtnText = "Close", System.Action _leftBtnDelegate = null) {
		// Any pending auto-close is cancelled first, so an earlier tip's timer cannot close this
		// one.
		CancelInvokeClosePanel();
		View<Popup>().SetTips(_tipsStyle, _Content, _isOneButton, _rightBtnText,
			() => {
				if (_rightBtnDelegate != null) {
					_rightBtnDelegate();
				}
				HideView();
			}, _leftBtnText,
			() => {
				if (_leftBtnDelegate != null) {
					_leftBtnDelegate();
				}
				HideView();
			});
		// Button tips stay open until a button is pressed. Text tips without content do not start
		// the timer.
		if (_tipsStyle == PopupStyle.TextTips) {
			if (_Content != string.Empty && _Content != null) {
				StartInvokeClosePanel();
			}
		}
	}

	public void StartInvokeClosePanel() {
		// Activates the popup, then schedules ClosePanel by name.
		gameObject.SetActive(true);
        Invoke("ClosePanel",3f);
    }

	public void CancelInvokeClosePanel() {
		CancelInvoke("ClosePanel");
	}

	public void ClosePanel() {
		m_rightButtonDelegate = null;
		m_leftButtonDelegate = null;
		// Closing deactivates the GameObject directly instead of going through HideView.
		gameObject.SetActive(false);
	}

	public override void Back() {
		base.Back();

	}
	#endregion

}
