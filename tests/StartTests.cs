/*
 * Launches the game through the harness and checks the title screen, the start counter, the save
 * it writes and when the banner appears. Results come from screen text, view fields and printed
 * output.
 */
using System.IO;
using UISystem;
using Xunit;

/// <summary>
/// The start and the title screen.
/// </summary>
public class StartTests : PlayerTest
{
	[Fact]
	public void TheStartIsCountedAndSavedAndTheTitleBlinksUnderTheLogo()
	{
		Start();
		Play("wait 0.5");
		Assert.Equal(1, Yodo1GameDataManager.Instance.GetStartGameCount());
		Assert.True(File.Exists(Path.Combine(DataPath, "SaveData.json")));
		BeginView title = UIManager.Instance.GetController<BeginViewController>().View<BeginView>();
		Assert.True(title.isActiveAndEnabled);
		Assert.Equal("Logo", title._logo.overrideSprite.name);
		Assert.Equal("Tap to start", Shown("StartTips"));
		// The tip fades out, then back in.
		float low = 1f, high = 0f;
		// Samples alpha every 0.01 s for 1.2 s. low keeps the minimum. high stays 0 until alpha
		// has dropped under 0.05, then keeps the maximum, so a high over 0.95 means the tip came
		// back after fading.
		for (int i = 0; i < 120; i++)
		{
			Play("wait 0.01");
			low = System.Math.Min(low, title._effect.alpha);
			high = low < 0.05f ? System.Math.Max(high, title._effect.alpha) : 0f;
		}
		Assert.True(low < 0.05f && high > 0.95f, low + " " + high);
	}

	[Fact]
	public void TheBannerShowsOnlyOnceTheStartsAndRoundsPassTheirThresholds()
	{
		Online("Platform_BannerAdMasterSwitch", "true");
		Online("NoAdBeforeConfigGames", "0");
		Online("NoAdBeforeConfigRound", "0");
		Online("DebugModelSwitch", "true");
		Start();
		// With both thresholds at 0, the banner still does not show during the first debug round
		// and its end.
		Assert.DoesNotContain("banner shown", Play("wait 1", "press BeginButton", "wait 20"));
		// The tap after the round's end brings the banner.
		Assert.Contains("banner shown", Play("tap 360 640", "wait 1"));
	}

	[Fact]
	public void TheTitleAsksForAThingAfterItsButton()
	{
		Start();
		Play("wait 1");
		Assert.Equal("Tap to start", Shown("StartTips"));
		string printed = Play("press BeginButton", "wait 5");
		Assert.Contains("sound click", printed);
		Assert.Null(Shown("StartTips"));
		Assert.Matches(@"^\d+ x [A-Z]+$", Shown("ThingText"));
		// A first find from the title scores 1.
		Assert.True(TapAsked());
		Assert.Equal("1", Shown("ScoreText"));
	}
}
