/*
 * Exposes the in-game HUD widgets to GameViewController. It offers setters for the text fields,
 * the multiplier and the countdown, read-write header and footer colours, and positions other code
 * can read as anchors.
 */
using UISystem;
using UnityEngine;
using UnityEngine.UI;

public class GameView : UIView {
    [SerializeField]
    private Text textThing;
    [SerializeField]
    private Text textScore;
    [SerializeField]
    private Image imageHeader;
    [SerializeField]
    private Image imageFooter;
    [SerializeField]
    private Text textMultiplier;
    [SerializeField]
    private RectTransform rectTransformPlayBox;
    /// <summary>
    /// 倍率起点的位置
    /// </summary>
    [SerializeField]
    private Transform transformMultiplierOrigin;
    /// <summary>
    /// 额外时间文本位置
    /// </summary>
    [SerializeField]
    private Transform transformExtraTimeOrigin;
    /// <summary>
    /// 倒计时
    /// </summary>
    [SerializeField]
    private Countdown countdown;

    #region [初始化]
    void Start() {
        // The score font size is set to 20 at start, replacing the value set in the scene.
        textScore.fontSize = 20;
    }
    #endregion

    #region [業務邏輯]
    public void SetTextTing(string a_thing) {
        textThing.text = a_thing;
    }

    public void SetTextScore(string a_score) {
        textScore.text = a_score;
    }

    public Color ImageHeaderColor {
        get { return imageHeader.color; }
        set { imageHeader.color = value; }
    }

    public Color ImageFooterColor {
        get { return imageFooter.color; }
        set { imageFooter.color = value; }
    }
    /// <summary>
    /// 设置倍率文字
    /// </summary>
    /// <param name="a_text"></param>
    public void SetMultiplierText(string a_text) {
        textMultiplier.text = a_text;
    }

    public Vector3 TextMultiplierPosition {
        // World-space position read from Transform.position, unlike the local rect returned by
        // PlayBoxRect.
        get { return textMultiplier.transform.position; }
    }

    public Rect PlayBoxRect {
        get {
            // RectTransform.rect is in the box's own local space, not in screen or world
            // coordinates.
            return rectTransformPlayBox.rect;
        }
    }
    /// <summary>
    /// 倍率起点的位置
    /// </summary>
    public Vector3 MultiplierOriginPosition {
        get { return transformMultiplierOrigin.position; }
    }

    public Vector3 ExtraTimeOrigin {
        get { return transformExtraTimeOrigin.position; }
    }
    /// <summary>
    /// 设置倒计时文本
    /// </summary>
    public void SetCountDownText(int a_time) {
        // Passes the integer to the Countdown component, which does the display.
        countdown.Set(a_time);
    }

    public Vector3 CountDownPosition {
        get { return countdown.transform.position; }
    }
    #endregion
}
