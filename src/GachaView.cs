/*
 * Drives the two-ring roulette screen. It places its widgets for portrait or landscape and shows
 * either the free spins left or a countdown to the next free spin. It spins both rings to chosen
 * entries and grants those entries as buffs. InitWithData must run first because it hooks the
 * tween finish callbacks. StartTurntable then picks the destination entries, calls Reset and
 * starts both rotation tweens. The outer tween's finish snaps both rings, and after the outer
 * ring's effect OuterEffectCallback shows the reward tips and the again and start buttons.
 */
using UISystem;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.Collections.Generic;
using System.Collections;

public class GachaView : UIView {
	[SerializeField]
	private Text m_tips;
	[SerializeField]
	private Text m_freeCount;
	/// <summary>
	/// 轉盤旋轉
	/// </summary>
	[SerializeField]
	private AudioClip m_turntableClip;
	/// <summary>
	/// 按鈕音效
	/// </summary>
	[SerializeField]
	private AudioClip m_buttonClip;
	/// <summary>
	/// Perfect
	/// </summary>
	[SerializeField]
	private AudioClip m_goodClip;
	/// <summary>
	/// 外圈
	/// </summary>
	[SerializeField]
	private TurntableCtrl m_outerTurntable;
	/// <summary>
	/// 內圈
	/// </summary>
	[SerializeField]
	private TurntableCtrl m_innerTurntable;

	[SerializeField]
	private PlayBtnCtrl m_playBtnCtrl;
	[SerializeField]
	private CloseBtnCtrl m_closeBtnCtrl;
	[SerializeField]
	private AgainBtnCtrl m_againBtnCtrl;
	[SerializeField]
	private StartBtnCtrl m_startBtnCtrl;

	/// <summary>
	/// Seconds left until the next free spin. Reset sets it and CountDown lowers it once per
	/// second.
	/// </summary>
	private int m_currentTimeCountDown;

	#region [橫、豎屏 物件的挪動座標]
	/// <summary>
	/// ChangeOrientation applies these local positions, using a portrait or a landscape value for
	/// each widget. InitWithData also hands the start button's pair to its controller.
	/// </summary>
	private Vector3 m_portraitTipsVector3 = new Vector3(0f, 158f, 0f);
	private Vector3 m_portraitFreeCountVector3 = new Vector3(0f, -154f, 0f);

	private Vector3 m_portraitTurntableVector3 = Vector3.zero;
	private Vector3 m_portraitPlayBtnVector3 = new Vector3(-3.2f, 0.4f, 0f);
	private Vector3 m_portraitCloseBtnVector3 = new Vector3(0f, -179f, 0f);
	private Vector3 m_portraitAgainBtnVector3 = new Vector3(-67f, -179f, 0f);
	private Vector3 m_portraitStartBtnVector3 = new Vector3(67f, -179f, 0f);
	/*-------*/
	private Vector3 m_landscapeTurntableVector3 = new Vector3(-91f, 0f, 0f);
	private Vector3 m_landscapePlayBtnVector3 = new Vector3(-94.2f, 0.4f, 0f);
	private Vector3 m_landscapeCloseBtnVector3 = new Vector3(130f, -116f, 0f);
	private Vector3 m_landscapeAgainBtnVector3 = new Vector3(130f, -36f, 0f);
	private Vector3 m_landscapeStartBtnVector3 = new Vector3(130f, -75f, 0f);
	private Vector3 m_landscapeTipsVector3 = new Vector3(130f, 85f, 0f);
	private Vector3 m_landscapeFreeCountVector3 = new Vector3(130f, 0f, 0f);
	/// <summary>
	/// This is the separator between the "next free time" label and the time. It is a newline in
	/// landscape and a full-width colon in portrait, set by ChangeOrientation, which also runs
	/// when the roulette opens.
	/// </summary>
	private string m_countDownSymbol = string.Empty;
	#endregion

	#region [配置數據]
	public void SetTips(string a_tips) {
		m_tips.text = a_tips;
	}

	public void SetFreeCount(string a_freeCount) {
		m_freeCount.text = a_freeCount;
	}

	//改变屏幕方向时调用此方法
	public void ChangeOrientation(ScreenMonitorManager.OrientationType _type, bool _isFreePlay) {
		// Any orientation other than Landscape gets the portrait layout.
		bool isLandscape = false;
		if (_type == ScreenMonitorManager.OrientationType.Landscape) {
			isLandscape = true;
		} else {
			isLandscape = false;
		}
		//计算物体新的坐标
		m_tips.transform.localPosition = isLandscape ? m_landscapeTipsVector3 : m_portraitTipsVector3;
		m_freeCount.transform.localPosition = isLandscape ? m_landscapeFreeCountVector3 : m_portraitFreeCountVector3;

		//轉盤
		m_innerTurntable.transform.parent.localPosition = isLandscape ? m_landscapeTurntableVector3 : m_portraitTurntableVector3;

		//按键挪动位置
		m_playBtnCtrl.transform.localPosition = isLandscape ? m_landscapePlayBtnVector3 : m_portraitPlayBtnVector3;
		m_closeBtnCtrl.transform.localPosition = isLandscape ? m_landscapeCloseBtnVector3 : m_portraitCloseBtnVector3;
		m_againBtnCtrl.transform.localPosition = isLandscape ? m_landscapeAgainBtnVector3 : m_portraitAgainBtnVector3;
		m_startBtnCtrl.transform.localPosition = isLandscape ? m_landscapeStartBtnVector3 : m_portraitStartBtnVector3;

		// A running countdown picks up the new separator on its next one-second tick, because
		// CountDown rebuilds the text each time.
		m_countDownSymbol = isLandscape ? "\n" : "：";
		// The free-spin template differs between orientations, so the count text is rebuilt here.
		// Outside free play the text is left for the countdown to refresh.
		if (_isFreePlay) {
			m_freeCount.text = string.Format(FreeSpinText(), (FreeTurntableCount()));
		}

		m_startBtnCtrl.RefreshButtonStyle();
	}

	/// <summary>
	/// Free spins left are the configured free spins minus the spins already played. For example, 3
	/// configured and 1 played gives 2.
	/// </summary>
	private int FreeTurntableCount() {
		return Yodo1OnlineManager.Instance.GetFreeTurntableCount - Yodo1GameDataManager.Instance.GetPlayTurntableCount();
	}

	/// <summary>
	/// In landscape the template is built with a line break and a {0} slot for the count. In
	/// portrait the count's placement comes from the translated term itself.
	/// </summary>
	private string FreeSpinText() {
		string tempString;
		if (ScreenMonitorManager.Instance.CurrentOrientation == ScreenMonitorManager.OrientationType.Portrait) {
			tempString = GameTools.GetTermTranslation("RemainingFreeSpins");
		} else {
			tempString = GameTools.GetTermTranslation("FreeSpins") + "\n" + GameTools.GetTermTranslation("Remaining") + ": {0}";
		}
		return tempString;
	}
	#endregion

	#region [音效]
	/// <summary>
	/// 轉盤旋轉 音效
	/// </summary> 
	public void PlayTurnTableClip() {
		SoundManager.Instance.Play(m_turntableClip, 1f);
	}
	/// <summary>
	/// 開始、重抽、關閉 按鍵點擊音效
	/// </summary>
	public void PlayButtonClicp() {
		SoundManager.Instance.Play(m_buttonClip, 1f);
	}
	/// <summary>
	/// 音效
	/// </summary>
	public void PlayGoodClip() {
		SoundManager.Instance.Play(m_goodClip, 1f);
	}
	#endregion

	#region [資料呈現]
	/// <summary>
	/// The controller's Awake calls this. It fills both rings with their entries, caches the
	/// rotation tweens and hooks the finish callbacks that the spin flow relies on.
	/// </summary>
	public void InitWithData(List<TurntableData> a_outerTurntable, List<TurntableData> a_innerTurntable) {
		m_outerTurntable.SetInfo(a_outerTurntable);
		m_innerTurntable.SetInfo(a_innerTurntable);

		m_outerCircleTween = m_outerTurntable.transform.GetComponent<TweenRotation>();
		m_outerCircleTween.AddOnFinished(OnOuterFinish);

		m_innerCircleTween = m_innerTurntable.transform.GetComponent<TweenRotation>();
		m_innerCircleTween.AddOnFinished(OnInnerFinish);

		m_startBtnCtrl.SetSrcPosition(m_portraitStartBtnVector3, m_landscapeStartBtnVector3);
		m_playBtnCtrl.SetActive(true);
		m_closeBtnCtrl.SetActive(true);
	}
	/// <summary>
	/// 內圓轉完的回調
	/// </summary>
	void OnInnerFinish() {
	}
    
	/// <summary>
	/// 還原轉盤及他項
	/// </summary>
	public void Reset(bool _isFreePlay) {
		// Both rings go back to zero rotation, so the tweens, which start from Vector3.zero, begin
		// where the visible ring is.
		m_tips.text = GameTools.GetTermTranslation("SpinRouletteForBonus");
		m_outerTurntable.transform.localRotation = Quaternion.identity;
		m_innerTurntable.transform.localRotation = Quaternion.identity;

		m_outerTurntable.OnReset();
		m_innerTurntable.OnReset();
		if (_isFreePlay) {
			m_freeCount.text = string.Format(FreeSpinText(), (FreeTurntableCount()));
		} else {
			// Outside free play, a stored time of zero means no countdown has started, so the
			// current time becomes its start.
			if (Yodo1GameDataManager.Instance.GetLastFreeTurntableTime() == 0) {
				Yodo1GameDataManager.Instance.SetLastFreeTurntableTime(DateTime.Now.Ticks);
			}
			Yodo1GameDataManager.Instance.FinishFirstFreeTurntable();
			// Seconds left are the interval minus the seconds since the stored start. For example,
			// a 3600 s interval with 600 s elapsed gives 3000, which shows as 50 minutes.
			TimeSpan freeTime = DateTime.Now - new DateTime(Yodo1GameDataManager.Instance.GetLastFreeTurntableTime());
			m_currentTimeCountDown = Yodo1OnlineManager.Instance.GetFreeTurntableInterval - (int)freeTime.TotalSeconds;
			// Once the interval has passed, the played count and the stored time are cleared, so
			// free spins are offered again.
			if(m_currentTimeCountDown <= 0) {
				Yodo1GameDataManager.Instance.ResetPlayTurntableCount();
				Yodo1GameDataManager.Instance.SetLastFreeTurntableTime(0L);
				m_freeCount.text = string.Format(FreeSpinText(), (FreeTurntableCount()));
			} else {
				// The coroutine is stopped and started by name, so a second Reset does not leave
				// two countdowns ticking. The text is set at once so it does not wait for the
				// first tick.
				StopCoroutine("CountDown");
				m_freeCount.text = CountDownTimeToString();
				StartCoroutine("CountDown");
			}
		}

		// Both result buttons stay hidden until OuterEffectCallback shows them after the spin.
		m_againBtnCtrl.SetActive(false);
		m_startBtnCtrl.SetActive(false, false);
	}

	/// <summary>
	/// Splits the seconds and picks the shortest translated template. 3725 s gives 1 h 2 min 5 s
	/// with HMS, 125 s gives 0 h 2 min 5 s with MS, and 45 s uses S. The template always receives
	/// hour, minute and second as {0}, {1} and {2}.
	/// </summary>
	private string CountDownTimeToString() {
		string format = GameTools.GetTermTranslation("HMS");
		int minute = m_currentTimeCountDown/60;
		int hour = minute / 60;
		minute %= 60;
		int second = m_currentTimeCountDown%60;
		if(hour <= 0) {
			format = GameTools.GetTermTranslation("MS");
		}
		if(hour <= 0 && minute <= 0) {
			format = GameTools.GetTermTranslation("S");
		}

		string defaultFormat = GameTools.GetTermTranslation("NextFreeTime") + m_countDownSymbol + format;
		return string.Format(defaultFormat, hour, minute, second);
	}

    /// <summary>
    /// 免费轮盘倒数计时
    /// </summary>
    /// <returns></returns>
    private IEnumerator CountDown() {
		// Lowers the value before drawing, so the first tick shows one second less than the text
		// Reset set. The loop ends when the value reaches zero.
		while(m_currentTimeCountDown > 0) {
			m_currentTimeCountDown--;
			m_freeCount.text = CountDownTimeToString();
			yield return new WaitForSeconds(1f);
		}
		// When the wait is over, the same clearing as in Reset runs and the free-spin count is
		// shown again. The again button's image state is set to false, the value
		// OuterEffectCallback uses while a free spin remains.
		Yodo1GameDataManager.Instance.ResetPlayTurntableCount();
		Yodo1GameDataManager.Instance.SetLastFreeTurntableTime(0L);
		m_freeCount.text = string.Format(FreeSpinText(), (FreeTurntableCount()));
		m_againBtnCtrl.SetImageState(false);
	}

	/// <summary>
	/// 外圓轉完的回調，讓內圓吸附
	/// </summary>
	void OnOuterFinish() {
		// Only the outer tween starts the result flow. Both rings snap to -Index*60 degrees, and
		// the outer ring calls OuterEffectCallback when its effect is done.
		PlayGoodClip();
		m_innerTurntable.OnTweenFinish(-m_innerCircleDesData.Index * 60);
		m_outerTurntable.OnTweenFinish(-m_outerCircleDesData.Index * 60, OuterEffectCallback, 0.85f);
	}

	void OuterEffectCallback() {
		// The reward text goes through MessageCenter, and the controller routes it to SetTips
		// while the screen is enabled.
		MessageCenter.SendMessage(MessageID.GachaView_Tips, new object[] { string.Format(GameTools.GetTermTranslation("GetTurntableBuffs"), m_outerCircleDesData.Value, m_innerCircleDesData.Value) });
		ShowSelectEffect();
		bool isAfterStart;

		// First and Second tiers apply if either ring has them, while Third needs both rings. For
		// example, inner Third with outer Second shows the second-level tip and offers both again
		// and start.
		if (m_innerCircleDesData.Tips == TurntableData.TipsLevel.First || m_outerCircleDesData.Tips == TurntableData.TipsLevel.First) {
			UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, GameTools.GetTermTranslation("SpinFirstLevelTips"));
			isAfterStart = false;
		} else if (m_innerCircleDesData.Tips == TurntableData.TipsLevel.Second || m_outerCircleDesData.Tips == TurntableData.TipsLevel.Second) {
			UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, GameTools.GetTermTranslation("SpinSecondLevelTips"));
			isAfterStart = false;
		} else if (m_innerCircleDesData.Tips == TurntableData.TipsLevel.Third && m_outerCircleDesData.Tips == TurntableData.TipsLevel.Third) {
			UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, GameTools.GetTermTranslation("SpinThirdLevelTips"));
			isAfterStart = true;
		} else {
			isAfterStart = false;
		}


		// Only the case where both rings are Third offers start alone. Every other case offers
		// again and start.
		if (isAfterStart) {
			m_againBtnCtrl.SetActive(false);
			m_startBtnCtrl.SetActive(true, true);
		} else {
			m_againBtnCtrl.SetActive(true);
			m_startBtnCtrl.SetActive(true);
		}

		// The again button's image state is true when no free spins remain.
		m_againBtnCtrl.SetImageState(!IsFreePlay());
	}

	private bool IsFreePlay() {
		return Yodo1GameDataManager.Instance.GetPlayTurntableCount() < Yodo1OnlineManager.Instance.GetFreeTurntableCount;
	}

	/// <summary>
	/// In free play the controller has already added to the played count, so _isFreePlay already
	/// counts this spin. For example, 1 free spin and 0 played becomes 1 played, _isFreePlay is
	/// false, and Reset starts the countdown.
	/// </summary>
	public void StartTurntable(bool _isFreePlay) {
		PlayTurnTableClip();
		m_playBtnCtrl.SetActive(false);
		m_closeBtnCtrl.SetActive(false);
		// With the first-free flag set and no free spins left, the best entries are used instead
		// of random ones. The flag is read here, before Reset, which calls
		// FinishFirstFreeTurntable in its countdown branch.
		if (Yodo1GameDataManager.Instance.GetFirstFreeTurntable() && FreeTurntableCount() == 0) {
			m_outerCircleDesData = GameConfigManager.Instance.GetBestOuterData();
			m_innerCircleDesData = GameConfigManager.Instance.GetBestInnerData();
		} else {
			m_outerCircleDesData = GameConfigManager.Instance.RandomOuterData();
			m_innerCircleDesData = GameConfigManager.Instance.RandomInnerdata();
		}
		Reset(_isFreePlay);
		SetOuterCircleTween();
		SetInnerCircleTween();
    }

	#region [轉盤動畫處理]
	/// <summary>
	/// Ten full turns minus 60 degrees per index step. For example, Index 2 gives 3600 - 120 =
	/// 3480, so the tween goes to z = -3480 and ends 120 degrees from the start.
	/// </summary>
	private float OuterMaxRotateAngle { get { return 360 * 10 - m_outerCircleDesData.Index * 60; } }
	private float InnerMaxRotateAngle { get { return 360 * 10 - m_innerCircleDesData.Index * 60; } }

	private TweenRotation m_outerCircleTween;
	private TweenRotation m_innerCircleTween;

	private void SetOuterCircleTween() {
		// ResetToBeginning runs before the new from and to values, so each spin restarts at zero
		// instead of continuing from the previous end.
		m_outerCircleTween.ResetToBeginning();
		m_outerCircleTween.from = Vector3.zero;
		m_outerCircleTween.to = new Vector3(0f, 0f, -OuterMaxRotateAngle);
		m_outerCircleTween.PlayForward();
	}

	private void SetInnerCircleTween() {
		m_innerCircleTween.ResetToBeginning();
		m_innerCircleTween.from = Vector3.zero;
		m_innerCircleTween.to = new Vector3(0f, 0f, -InnerMaxRotateAngle);
		m_innerCircleTween.PlayForward();
	}

	/// <summary>
	/// Destination entries of the current spin. StartTurntable sets them, and the finish callbacks
	/// and DoNotAgain read them.
	/// </summary>
	TurntableData m_outerCircleDesData;
	TurntableData m_innerCircleDesData;

	/// <summary>
	/// Disables both buttons so the entries are granted once. Each buff animation starts at its
	/// entry's slot position on its own ring. The controller closes the screen three seconds later.
	/// </summary>
	public void DoNotAgain() {
		m_startBtnCtrl.SetButtonEnabled(false);
		m_againBtnCtrl.SetButtonEnabled(false);
		PlayButtonClicp();

		GameSingleton.inst.AddBuff(m_innerCircleDesData);
		GameSingleton.inst.PlayBufferAnimation(m_innerCircleDesData, m_innerTurntable.GetStartAnimationPosVec(m_innerCircleDesData.Index));

		GameSingleton.inst.AddBuff(m_outerCircleDesData);
		GameSingleton.inst.PlayBufferAnimation(m_outerCircleDesData, m_outerTurntable.GetStartAnimationPosVec(m_outerCircleDesData.Index));
	}
	#endregion

	void ShowSelectEffect() { m_innerTurntable.ShowSelectEffect(); }

	#endregion
}
