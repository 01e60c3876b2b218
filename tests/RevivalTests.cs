using UnityEngine;
using Xunit;

/// <summary>
/// The revive by video (its countdown, skips, the added seconds once a round, a
/// failed video) and giving up (the interstitial, the remove-ads offer, Buy, Cancel, Restore
/// purchases), with the thresholds that allow the ads and the offer.
/// </summary>
public class RevivalTests : PlayerTest
{
	[Fact]
	public void AVideoRevivesTheRoundOnceWithTheOnlineSeconds()
	{
		Online("Platform_VideoAdMasterSwitch", "true");
		Online("VideoAdvertConfigTime", "20");
		Begin();
		Assert.True(TapAsked());
		WaitFor("ReviveCountdown");
		Assert.Equal("9", Shown("ReviveCountdown"));
		Assert.Equal("Watch a video to get 20 more seconds, go on?", Shown("VideoTips"));
		Assert.Equal("New high score: 1!", Shown("DistanceText"));
		Play("press BlankArea");
		Assert.Equal("8", Shown("ReviveCountdown"));

		Assert.Contains("video ad shown", Play("press ReviveButton", "wait 1.2"));
		Assert.Equal("Thanks for watching", Shown("TipsText"));
		Assert.Null(Shown("ReviveCountdown"));
		Assert.Equal("19", Shown("Countdown"));
		Play("wait 20");
		Assert.Null(Shown("ReviveCountdown"));
		Assert.Equal("NEW BEST", Shown("HighScore"));
	}

	[Fact]
	public void AfterAFailedVideoTheCountdownEndsAndGivingUpOffersRemoveAds()
	{
		Online("Platform_VideoAdMasterSwitch", "true");
		Ads("0", "0", "0");
		Begin();
		WaitFor("ReviveCountdown");
		Yodo1SDKManager.Instance.SetNextAdResult(false);
		Assert.Contains("video ad failed", Play("press ReviveButton", "wait 0.1"));
		Assert.Equal("The video could not be played", Shown("TipsText"));
		// The countdown goes on.
		Play("wait 0.2");
		Assert.Equal("8", Shown("ReviveCountdown"));
		Play("wait 9.5");
		Assert.Null(Shown("ReviveCountdown"));
		Assert.Equal("Score: 0", Shown("ThisScore"));
		Assert.Equal("High score: 0", Shown("BestScore"));
		Assert.Equal("0", Shown("Countdown"));
		Assert.Contains("nothing to restore", Play("press RestoreButton"));

		Assert.Contains("interstitial ad shown", Play("press GiveUpButton", "wait 0.1"));
		Assert.Equal("Remove all ads for $1.99?", Shown("ButtonTipsText"));
		Assert.Contains("pay product_removeAD: unpaid", Play("press RightButton", "wait 0.1"));
		Assert.False(Yodo1GameDataManager.Instance.GetBoughtRemoveAdIapState());
		Assert.Null(Shown("ButtonTipsText"));
		Assert.Equal("Best: 0", Shown("HighScore"));
	}

	[Fact]
	public void InterstitialsAndTheOfferWaitForTheirThresholds()
	{
		Online("DebugModelSwitch", "true");
		Ads("1", "0", "3");
		Begin();
		// One start is not over 1.
		Assert.DoesNotContain("interstitial", Play("wait 10"));
		Host.Reset();
		Online("NoAdBeforeConfigRound", "2");
		Begin();
		// Two starts, but two rounds are not over 2.
		Assert.DoesNotContain("interstitial", Play("wait 10"));
		// The third round: the offer waits for a fourth.
		Assert.Contains("interstitial ad shown", Restart());
		Assert.Null(Shown("ButtonTipsText"));
		Yodo1SDKManager.Instance.SetNextAdResult(false);
		Assert.Contains("interstitial ad failed", Restart());
		Assert.Null(Shown("ButtonTipsText"));

		Restart();
		Assert.NotNull(Shown("ButtonTipsText"));
		Assert.DoesNotContain("pay", Play("press LeftButton", "wait 3.1"));
		Restart();
		Yodo1SDKManager.Instance.SetNextPayResult(true);
		Assert.Contains(": paid", Play("press RightButton", "wait 3.1"));
		Assert.DoesNotContain("interstitial", Restart());
	}

	[Fact]
	public void NoInterstitialWithinTheIntervalAfterAVideo()
	{
		Online("Platform_VideoAdMasterSwitch", "true");
		Online("DebugModelSwitch", "true");
		Ads("0", "0", "0");
		Begin();
		WaitFor("ReviveCountdown");
		Assert.DoesNotContain("interstitial", Play("press ReviveButton", "wait 32"));
		// The game reads the online parameters on each use.
		Online("InterstitialAdInterval", "0");
		Play("wait 3", "tap 5 5", "wait 1", "press SkipButton");
		WaitFor("ReviveCountdown");
		Assert.Contains("interstitial ad shown", Play("wait 10.5", "press GiveUpButton"));
	}

	void Ads(string starts, string rounds, string offerRounds)
	{
		Online("Platform_InterstitialAdMasterSwitch", "true");
		Online("PurchaseIapViewSwitch", "true");
		Online("NoAdBeforeConfigGames", starts);
		Online("NoAdBeforeConfigRound", rounds);
		Online("PurchaseIapViewTipsControl", offerRounds);
	}

	/// <summary>
	/// Restarts after the outro, skips the roulette and plays a debug round to its end.
	/// </summary>
	string Restart()
	{
		return Play("wait 3", "tap 5 5", "wait 1", "press SkipButton", "wait 12");
	}
}
