/*
 * Runs the roulette screen's lifecycle and button handlers around GachaView. On enable it reloads
 * the weights, lays out for the current orientation, resets the view and subscribes to the tips
 * and free-count messages. On disable it unsubscribes. A spin is free while the played count is
 * below the configured free count; otherwise it needs a successful video ad.
 */
using UISystem;
using UnityEngine;

public class GachaViewController : UIViewController, IMessage {
	#region [配置數據]
	public void ChangeOrientation(ScreenMonitorManager.OrientationType _type) {
		View<GachaView>().ChangeOrientation(_type, IsFreePlay());
	}
	#endregion

	#region [事件接口]

	/// <summary>
	/// 配置數據
	/// </summary>
	void Awake() {
		// Awake runs before OnEnable, so the tween callbacks are hooked before Reset or any spin.
		View<GachaView>().InitWithData(GameConfigManager.Instance.TurntableOuterData, GameConfigManager.Instance.TurntableInnerData);
	}
	/// <summary>
	/// 激活
	/// </summary>
	void OnEnable() {
		GameConfigManager.Instance.ResetWeightData();
		// Orientation is applied before Reset so the countdown text uses the current separator and
		// template.
		ChangeOrientation(ScreenMonitorManager.Instance.CurrentOrientation);
		Reset();
		MessageCenter.RegisterMessage(MessageID.GachaView_Tips, this);
		MessageCenter.RegisterMessage(MessageID.GachaView_FreeCount, this);
	}
	/// <summary>
	/// 停用
	/// </summary>
	void OnDisable() {
		MessageCenter.RemoveMessage(MessageID.GachaView_Tips, this);
		MessageCenter.RemoveMessage(MessageID.GachaView_FreeCount, this);
	}

	public override void Back() {
		base.Back();
	}

	void IMessage.MessageCallback(object a_msgID, params object[] args) {
		switch((MessageID)a_msgID) {
			// args[0] must be a string for both messages, or the cast throws.
			case MessageID.GachaView_Tips:   View<GachaView>().SetTips((string)args[0]); break;
			case MessageID.GachaView_FreeCount: View<GachaView>().SetFreeCount((string)args[0]);break;
		}
	}
	#endregion

	#region [功能接口]
	public void PlayButtonDelegate() {
		View<GachaView>().PlayButtonClicp();
		UIManager.Instance.GetController<PopupController>().ClosePanel();
		// The played count goes up before the spin starts, so StartTurntable sees this spin
		// already counted.
		if (IsFreePlay()) {
			Yodo1GameDataManager.Instance.AddPlayTurntableCount();
			View<GachaView>().StartTurntable(IsFreePlay());
		} else {
			Yodo1SDKManager.Instance.ShowVideoAdvert(VideoAdCallback);
		}
	}

	public void CloseButtonDelegate() {
		View<GachaView>().PlayButtonClicp();
		GameStart();
	}

	public void StartButtonDelegate() {
		View<GachaView>().DoNotAgain();
		// GameStart runs three seconds later, after DoNotAgain has started the buff animations.
		Invoke("GameStart",3f);
	}

	void GameStart() {
		GameSingleton.inst.GameContinue();
		HideView();
	}

	private void Reset() {
		View<GachaView>().Reset(IsFreePlay());
		Yodo1GameDataManager.Instance.IsWaiting = true;
	}
	#endregion

	#region [private method]
	private string FreeSpinText() {
		string tempString;
		if (ScreenMonitorManager.Instance.CurrentOrientation == ScreenMonitorManager.OrientationType.Portrait) {
			tempString = GameTools.GetTermTranslation("RemainingFreeSpins");
		} else {
			tempString = GameTools.GetTermTranslation("FreeSpins") + "\n" + GameTools.GetTermTranslation("Remaining") + ": {0}";
		}
		return tempString;
	}
	/// <summary>
	/// On failure the message shows as a text tip, which closes itself after three seconds if it is
	/// non-empty.
	/// </summary>
	private void VideoAdCallback(bool _success,string _msg) {
		if (_success) {
			View<GachaView>().StartTurntable(IsFreePlay());
			Yodo1GameDataManager.Instance.SetLastPlayVideoAdvertTime(System.DateTime.Now.Ticks);
		} else {
			UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, _msg);
		}
	}
	#endregion

	private bool IsFreePlay() {
		return Yodo1GameDataManager.Instance.GetPlayTurntableCount() < Yodo1OnlineManager.Instance.GetFreeTurntableCount;
	}

	private int FreeTurntableCount() {
		return Yodo1OnlineManager.Instance.GetFreeTurntableCount - Yodo1GameDataManager.Instance.GetPlayTurntableCount();
	}
}
