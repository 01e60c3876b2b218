/*
 * Checks that each online parameter the game's manager exposes follows the environment variable of
 * its key, which PlayerTest clears before every test.
 */
using System;
using Xunit;

/// <summary>
/// The online parameters, read through the SDK by key, with their defaults and fallbacks.
/// </summary>
public class OnlineTests : PlayerTest
{
	[Fact]
	public void EachParameterIsReadFromItsKeyWithItsDefaultAndFallback()
	{
		Start();
		Play("wait 0.5");
		Yodo1OnlineManager online = Yodo1OnlineManager.Instance;
		var switches = new (string, Func<bool>)[]
		{
			("Platform_VideoAdMasterSwitch", () => online.IsOpenVideoAd),
			("Platform_InterstitialAdMasterSwitch", () => online.IsOpenInterstitialAd),
			("Platform_BannerAdMasterSwitch", () => online.IsOpenBannerAd),
			("PurchaseIapViewSwitch", () => online.IsOpenPurchaseIapView),
			("DebugModelSwitch", () => online.IsOpenDebugModel),
		};
		foreach (var (key, read) in switches)
		{
			Assert.False(read(), key);
			// Setting the key after Start still changes the result, so the value is not fixed at
			// startup.
			Online(key, "true");
			Assert.True(read(), key);
		}
		var numbers = new (string, int, Func<int>)[]
		{
			("VideoAdvertConfigTime", 30, () => online.GetAddGameTimeForVideoAd),
			("NoAdBeforeConfigGames", 3, () => online.GetNoAdBeforeGameCount),
			("NoAdBeforeConfigRound", 3, () => online.GetNoAdBeforeRoundCount),
			("PurchaseIapViewTipsControl", 2, () => online.GetShowPurchaseIapViewAfterRoundCount),
			("FreeTurntableCount", 3, () => online.GetFreeTurntableCount),
			("FreeTurntableInterval", 14400, () => online.GetFreeTurntableInterval),
			("InterstitialAdInterval", 180, () => online.GetInterstitialAdvertInterval),
		};
		foreach (var (key, unset, read) in numbers)
		{
			// An unset key gives the default, for example 30 for VideoAdvertConfigTime.
			Assert.Equal(unset, read());
			Online(key, "77");
			Assert.Equal(77, read());
			// A value that does not parse as a whole number falls back to the same default, not to
			// zero.
			Online(key, "7x");
			Assert.Equal(unset, read());
		}
	}
}
