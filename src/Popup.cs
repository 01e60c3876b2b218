/*
 * Shows a prompt in one of two styles: a plain text tip, or a message with one or two buttons. The
 * controller supplies the content and click actions. Here the button layout, listeners, click
 * sound and language-dependent font sizes are set.
 */
using UISystem;
using UnityEngine;
using UnityEngine.UI;

public enum PopupStyle {
	TextTips,
	ButtonTips,
}

/// <summary>
/// 提示彈窗
/// </summary>
public class Popup : UIView {

	[SerializeField]
	private GameObject m_textTipsObj;
	[SerializeField]
	private Text m_textTipsContent;
	[SerializeField]
	private GameObject m_buttonTipsObj;
	[SerializeField]
	private Text m_buttonTipsContent;
	[SerializeField]
	private Button m_leftBtn;
	[SerializeField]
	private Button m_rightBtn;
	[SerializeField]
	private Text m_leftButtonText;
	[SerializeField]
	private Text m_rightButtonText;
	[SerializeField]
	private AudioClip m_buttonClip;

	private Vector3 m_rightBtnSrcVec;

	#region [事件接口]
	/// <summary>
	/// 激活後
	/// </summary>
	private void Awake() {
		// The right button's placed position is stored once. One-button mode centres it from this
		// value and two-button mode restores it.
		m_rightBtnSrcVec = m_rightBtn.transform.localPosition;

	}

	void OnEnable() {
		// Both Chinese codes get the smaller fonts and every other language gets the larger set.
		// fontSize and resizeTextMaxSize are kept equal so best-fit text does not grow past the
		// chosen size.
		switch (I2.Loc.LocalizationManager.CurrentLanguageCode) {
			case "zh-TW":
			case "zh-CN":
				m_buttonTipsContent.fontSize = 20;
				m_buttonTipsContent.resizeTextMaxSize = 20;
				m_leftButtonText.fontSize = 15;
				m_leftButtonText.resizeTextMaxSize = 15;
				m_rightButtonText.fontSize = 15;
				m_rightButtonText.resizeTextMaxSize = 15;
				break;
			default:
				m_buttonTipsContent.fontSize = 26;
				m_buttonTipsContent.resizeTextMaxSize = 26;
				m_leftButtonText.fontSize = 22;
				m_leftButtonText.resizeTextMaxSize = 22;
				m_rightButtonText.fontSize = 22;
				m_rightButtonText.resizeTextMaxSize = 22;
				break;
		}
	}
	#endregion

	#region [功能接口]

	/// <summary>
	/// 設置Tips
	/// </summary>
	public void SetTips(PopupStyle _tipsStyle, string _Content, bool _isOneButton, string _rightBtnText, System.Action _rightBtnDelegate, string _leftBtnText, System.Action _leftBtnDelegate) {
		// Only the panel for the chosen style is active.
		m_buttonTipsObj.SetActive(_tipsStyle == PopupStyle.ButtonTips);
		m_textTipsObj.SetActive(_tipsStyle == PopupStyle.TextTips);
		switch (_tipsStyle) {
			case PopupStyle.TextTips:
				SetTextTips(_Content); break;
			case PopupStyle.ButtonTips:
				SetButtonTips(_Content, _isOneButton, _leftBtnText, _rightBtnText, _rightBtnDelegate, _leftBtnDelegate); break;
		}
	}

	private void SetButtonTips(string _Content, bool _isOneButton, string _leftBtnText, string _rightBtnText, System.Action _rightBtnDelegate, System.Action _leftBtnDelegate) {
		m_buttonTipsContent.text = _Content;
		// One-button mode keeps y and z but moves the right button to x = 0.
		m_rightBtn.transform.localPosition = _isOneButton ? new Vector3(0, m_rightBtnSrcVec.y, m_rightBtnSrcVec.z) : m_rightBtnSrcVec;
		m_rightBtn.gameObject.SetActive(true);
		m_leftBtn.gameObject.SetActive(!_isOneButton);
		// Button labels arrive as translation keys and are looked up here.
		m_rightButtonText.text = GameTools.GetTermTranslation(_rightBtnText);
		m_leftButtonText.text = GameTools.GetTermTranslation(_leftBtnText);
		// Listeners are cleared before adding, so a reused button runs only the latest action. The
		// click sound plays even when the action is null.
		m_leftBtn.onClick.RemoveAllListeners();
		m_leftBtn.onClick.AddListener(() => {
			SoundManager.Instance.Play(m_buttonClip, 1f);
			if (_leftBtnDelegate != null) {
				_leftBtnDelegate();
			}
		});
		m_rightBtn.onClick.RemoveAllListeners();
		m_rightBtn.onClick.AddListener(() => {
			SoundManager.Instance.Play(m_buttonClip, 1f);
			if (_rightBtnDelegate != null) { 
				_rightBtnDelegate();
			}
		});
	}

	private void SetTextTips(string _msg) {
		m_textTipsContent.text = _msg;
	}

	#endregion
}
