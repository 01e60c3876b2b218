/*
 * Drives the revive prompt shown when a run ends. Each time the view is enabled it resets state,
 * hides the banner ad, fills in the score texts and starts a countdown coroutine. The player can
 * watch a video ad for extra game time, give up (GameOver), or tap the blank area to take a second
 * off the countdown. When the countdown expires, through the coroutine or through taps, it calls
 * GameSettlement. A failed ad restarts the countdown after a short delay, and disabling the view
 * may show the banner again.
 */
using UISystem;

public class ReviveViewController : UIViewController
{
    /// <summary>
    /// Set while an ad is pending, so taps on the blank area cannot change the countdown until the
    /// ad callback or DelayInvoke clears it.
    /// </summary>
    bool m_isClickPlayAd = false;   //是否点击过广告播放按钮
    /// <summary>
    /// Seconds left on the countdown. It is set back to 10 on enable and whenever the countdown
    /// ends, so the next showing starts full.
    /// </summary>
    int m_countDownMax = 10;        //倒计时秒数

    public override void Back()
    {
        base.Back();
    }

    private void Start()
    {
        // Start runs once per component, so these texts are set only on the first showing; the tip
        // includes the extra game time the ad grants.
        View<ReviveView>().SetShowText(string.Format(GameTools.GetTermTranslation("ShowVideoAdvertTips"), Yodo1OnlineManager.Instance.GetAddGameTimeForVideoAd));
        View<ReviveView>().SetRestoreBtnText(GameTools.GetTermTranslation("RestorePurchase"));
    }

    private void OnEnable()
    {
        // The controller is reused across showings, so each enable resets the ad flag and the
        // counter before the countdown restarts.
        m_isClickPlayAd = false;
        m_countDownMax = 10;
        Yodo1SDKManager.Instance.HideBanner();
        View<ReviveView>().SetResetContentActive(false);
        View<ReviveView>().VideoContentActive = true;
        View<ReviveView>().SetPlayButtonState(true);
        // Started by name so that the StopCoroutine("CountDown") calls elsewhere can stop it.
        StartCoroutine("CountDown");

        View<ReviveView>().SetThisScoreText(string.Format(GameTools.GetTermTranslation("Score"), GameSingleton.inst.GetCurrentScore));
        // Example: a high score of 500 against a current 320 shows a gap of 180. A tie or a higher
        // score takes the else branch and is shown as a new high score.
        if (GameSingleton.inst.GetCurrentScore < Yodo1GameDataManager.Instance.GetHighScore())
        {
            View<ReviveView>().SetHighScore(string.Format(GameTools.GetTermTranslation("HighScore"), Yodo1GameDataManager.Instance.GetHighScore()));
            View<ReviveView>().SetHighScoreText(string.Format(GameTools.GetTermTranslation("DistanceHighScore"), Yodo1GameDataManager.Instance.GetHighScore() - GameSingleton.inst.GetCurrentScore));
        }
        else
        {
            View<ReviveView>().SetHighScore(string.Format(GameTools.GetTermTranslation("HighScore"), GameSingleton.inst.GetCurrentScore));
            View<ReviveView>().SetHighScoreText(string.Format(GameTools.GetTermTranslation("NewHighScore"), GameSingleton.inst.GetCurrentScore));
        }

        if (GameTools.IsChinese())
        {
            View<ReviveView>().SetShowTextFontSize(19);
        }
        else
        {
            View<ReviveView>().SetShowTextFontSize(13);
        }
    }

    System.Collections.IEnumerator CountDown()
    {
        // The counter drops before each wait, so starting from 10 the text reads 9 at once and
        // that number's clip plays a second later. The last pass shows 0, waits, and plays no
        // clip, so settlement comes about ten seconds after the start.
        while (m_countDownMax > 0)
        {
            m_countDownMax -= 1;
            View<ReviveView>().SetCountDownText(m_countDownMax.ToString());
            yield return new UnityEngine.WaitForSeconds(1);
            if (m_countDownMax > 0)
            {
                View<ReviveView>().PlayCountdownClip(m_countDownMax);
            }
        }
        View<ReviveView>().SetResetContentActive(true);
        View<ReviveView>().VideoContentActive = false;
        m_countDownMax = 10;

        GameSingleton.inst.GameSettlement();
    }

    /// <summary>
    /// 复活按钮
    /// </summary>
    public void OnReviveButtonDelegate()
    {
        View<ReviveView>().PlayButtonClip();
        Yodo1SDKManager.Instance.ShowVideoAdvert(VideoAdCallback);
        Yodo1SDKManager.Instance.AnalyticsData("click_revive_vad", "1");
        View<ReviveView>().SetPlayButtonState(false);
        m_isClickPlayAd = true;
        // Pauses the countdown while the ad plays. The counter is not reset, so if DelayInvoke
        // restarts it, the count resumes from where it stopped.
        StopCoroutine("CountDown");
    }

    /// <summary>
    /// 放弃复活
    /// </summary>
    public void OnResetButtonDelegate()
    {
        View<ReviveView>().PlayButtonClip();
        GameSingleton.inst.GameOver();
        HideView();
    }

    public void OnRestorePurchaseDelegate()
    {
        Yodo1U3dPayment.RestorePurchases();
    }

    /// <summary>
    /// 空白区域
    /// </summary>
    public void OnMarkButtonDelegate()
    {
        if (m_isClickPlayAd)
            return;

        // Each tap takes one second off. Reaching 0 finishes the same way the coroutine does,
        // stopping the coroutine first so settlement runs once.
        if (View<ReviveView>().VideoContentActive)
        {
            m_countDownMax -= 1;
            View<ReviveView>().SetCountDownText(m_countDownMax.ToString());
            if (m_countDownMax > 0)
            {
                View<ReviveView>().PlayCountdownClip(m_countDownMax);
            }
            if (m_countDownMax <= 0)
            {
                StopCoroutine("CountDown");
                View<ReviveView>().SetResetContentActive(true);
                View<ReviveView>().VideoContentActive = false;
                m_countDownMax = 10;

                GameSingleton.inst.GameSettlement();
            }
        }
    }

    void VideoAdCallback(bool _isSuccessfully, string _msg)
    {
        UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, _msg, true, "Ok", null, "Close", null);
        if (_isSuccessfully)
        {
            // Stores the watch time in ticks, then grants the configured extra time and closes the
            // view.
            Yodo1GameDataManager.Instance.SetLastPlayVideoAdvertTime(System.DateTime.Now.Ticks);
            m_isClickPlayAd = false;
            View<ReviveView>().SetPlayButtonState(true);

            GameSingleton.inst.AddGameTime(Yodo1OnlineManager.Instance.GetAddGameTimeForVideoAd);
            HideView();
        }
        else
        {
            UIManager.Instance.GetController<PopupController>().SetTips(PopupStyle.TextTips, _msg, true, "Ok", null, "Close", null);

            // Cancelling first stops repeated failures from queuing several restarts; the button
            // and countdown come back 0.2 s later.
            CancelInvoke("DelayInvoke");
            Invoke("DelayInvoke", 0.2f);
        }
    }
    void DelayInvoke()
    {
        m_isClickPlayAd = false;
        View<ReviveView>().SetPlayButtonState(true);
        StartCoroutine("CountDown");
    }

    private void OnDisable()
    {
        if (Yodo1SDKManager.Instance != null)
        {
            // Shows the banner that OnEnable hid again, but only when the stored banner state is
            // false, online settings allow banners and the game permits banner ads.
            if (!Yodo1GameDataManager.Instance.GetBannerAdState() && Yodo1OnlineManager.Instance.IsOpenBannerAd && GameSingleton.inst.IsShowBannerAndInterstitialAD())
                Yodo1SDKManager.Instance.ShowBanner();
        }
    }
}
