/*
 * Holds the revive screen's widgets and sounds. These are a video-ad section with a countdown,
 * score texts and a play button, and a reset section with this score and the best score. It only
 * sets text, visibility, font size and sounds; callers decide the values.
 */
using UISystem;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 復活窗口
/// </summary>
public class ReviveView : UIView {
	#region [輔助組件]
	[SerializeField]
	private Text m_restoreBtnText;
	#endregion

	#region [視頻廣告]
	[Header("VideoContent")]
	[SerializeField]
	private GameObject m_videoContent;
	[SerializeField]
	private Text m_showText;
	[SerializeField]
	private Text m_highSorceText;
	[SerializeField]
	private Text m_countDownText;
	[SerializeField]
	private Button m_playButton;
	#endregion

	#region [重置請求]
	[Header("ResetContent")]
	[SerializeField]
	private GameObject m_resetContent;
	[SerializeField]
	private Text m_thisSorce;
	[SerializeField]
	private Text m_highSorce;
	#endregion

	#region [音效]
	[Header("Sound")]
	[SerializeField]
	private AudioClip m_countDownClip;
	[SerializeField]
	private AudioClip m_buttonClip;
	#endregion

	#region [賦值一系列文本]
	/// <summary>
	/// 本次成績文本
	/// </summary>
	public void SetThisScoreText(string a_text) {
		m_thisSorce.text = a_text;
	}
	/// <summary>
	/// 最高成績文本
	/// </summary>
	public void SetHighScore(string a_text) {
		m_highSorce.text = a_text;
	}
	/// <summary>
	/// 最高成績文本描述
	/// </summary>
	public void SetHighScoreText(string a_text) {
		m_highSorceText.text = a_text;
	}
	/// <summary>
	/// 显示重置请求
	/// </summary>
	public void SetResetContentActive(bool a_active) {
		m_resetContent.SetActive(a_active);
	}
	/// <summary>
	/// 显示视频广告
	/// </summary>
	public bool VideoContentActive {
		get {
			// Reports the section's own active flag, ignoring whether a parent is inactive.
			return m_videoContent.activeSelf;
		}
		set {
			m_videoContent.active = value;
		}
	}
	/// <summary>
	/// 倒计时文本
	/// </summary>
	public void SetCountDownText(string a_text) {
		m_countDownText.text = a_text;
	}

	/// <summary>
	/// 倒计时音效
	/// </summary>
	public void PlayCountdownClip(int a_countDownMax) {
		// The second argument rises by 0.05 for each step below 10: 10 gives 1.0, 5 gives 1.25,
		// and 0 gives 1.5.
		SoundManager.Instance.Play(m_countDownClip, 1f + (10f - a_countDownMax) * 0.05f);
	}

	/// <summary>
	/// 按鈕點擊音效
	/// </summary>
	public void PlayButtonClip() {
		SoundManager.Instance.Play(m_buttonClip, 1f);
	}
	/// <summary>
	/// 文本显示
	/// </summary>
	/// <param name="a_text"></param>
	public void SetShowText(string a_text) {
		m_showText.text = a_text;
	}

    public void SetShowTextFontSize(int _size) {
        // Sets both the size and the best-fit maximum, so best fit cannot enlarge the text past
        // it.
        m_showText.fontSize = _size;
        m_showText.resizeTextMaxSize = _size;
    }

	public void SetRestoreBtnText(string a_text) {
		m_restoreBtnText.text = a_text;
	}

	public void SetPlayButtonState(bool _enabled) {
		// Only the Button component is toggled, so the button stays visible but stops responding
		// to clicks.
		m_playButton.enabled = _enabled;
	}
	#endregion
}
