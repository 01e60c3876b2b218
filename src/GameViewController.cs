/*
 * Routes HUD update messages from MessageCenter to GameView while it is enabled. It also passes
 * the view's colours, rect and anchor positions through to other code.
 */
using UISystem;
using UnityEngine;

/// <summary>
/// 遊戲主窗口
/// </summary>
public class GameViewController : UIViewController, IMessage {

    /// <summary>
    /// Subscribes on enable and unsubscribes on disable, so HUD messages only arrive while this
    /// controller is active.
    /// </summary>
    void OnEnable() {
        MessageCenter.RegisterMessage(MessageID.GameView_TextTing, this);
        MessageCenter.RegisterMessage(MessageID.GameView_TextScore, this);
        MessageCenter.RegisterMessage(MessageID.GameView_TextMultiplier, this);
        MessageCenter.RegisterMessage(MessageID.GameView_TextCountDown, this);
    }

    void OnDisable() {
        MessageCenter.RemoveMessage(MessageID.GameView_TextTing, this);
        MessageCenter.RemoveMessage(MessageID.GameView_TextScore, this);
        MessageCenter.RemoveMessage(MessageID.GameView_TextMultiplier, this);
        MessageCenter.RemoveMessage(MessageID.GameView_TextCountDown, this);
    }

    /// <summary>
    /// Three messages carry a string in args[0] and the countdown message carries an int. A
    /// mismatched type makes the cast throw.
    /// </summary>
    void IMessage.MessageCallback(object a_msgID, params object[] args) {
        switch((MessageID)a_msgID) {
            case MessageID.GameView_TextTing:
                View<GameView>().SetTextTing((string)args[0]); break;
            case MessageID.GameView_TextScore:
                View<GameView>().SetTextScore((string)args[0]); break;
            case MessageID.GameView_TextMultiplier:
                View<GameView>().SetMultiplierText((string)args[0]); break;
            case MessageID.GameView_TextCountDown:
                View<GameView>().SetCountDownText((int)args[0]); break;
        }
    }

    public override void Back() {
        base.Back();
    }
    #region [提供belt信息]

    /// <summary>
    /// Each property looks up the view on every access and forwards to it.
    /// </summary>
    public Color ImageHeaderColor {
        get { return View<GameView>().ImageHeaderColor; }
        set { View<GameView>().ImageHeaderColor = value; }
    }

    public Color ImageFooterColor {
        get { return View<GameView>().ImageFooterColor; }
        set { View<GameView>().ImageFooterColor = value; }
    }

    public Vector3 TextMultiplierPosition {
        get { return View<GameView>().TextMultiplierPosition; }
    }

    public Rect PlayBoxRect {
        get { return View<GameView>().PlayBoxRect; }
    }

    public Vector3 MultiplierOriginPosition {
        get { return View<GameView>().MultiplierOriginPosition; }
    }

    public Vector3 ExtraTimeOrigin {
        get { return View<GameView>().ExtraTimeOrigin; }
    }

    public Vector3 CountDownPosition {
        get { return View<GameView>().CountDownPosition; }
    }
    #endregion
}
