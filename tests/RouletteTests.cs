using System.Linq;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;
using Level = TurntableData.TipsLevel;

/// <summary>
/// The bonus roulette that a restarted round opens, and its layout when the device
/// turns; and the rules under them: the free-spin count and its countdown, the forced best result
/// on the last free spin of the first batch, the level that hides Again, spins by video.
/// </summary>
public class RouletteTests : PlayerTest
{
	[Fact]
	public void StartAddsBothBuffsOfASpinAndTheRoundGoesOn()
	{
		Restarted();
		Assert.Equal("Free spins left: 3", Shown("FreeCount"));
		Assert.Contains("sound turntable", Play("press PlayButton", "wait 6"));
		Assert.Equal("Free spins left: 2", Shown("FreeCount"));
		TurntableData[] won = Result();
		if (Shown("AgainText") != null)
		{
			Assert.DoesNotContain("video ad", Play("press AgainButton", "wait 6"));
			Assert.Equal("Free spins left: 1", Shown("FreeCount"));
			won = Result();
		}
		Play("press StartButton", "wait 0.5");
		Assert.Equal(won[0].Value + "x", Shown("MultiplierText"));
		Assert.Equal((10 + won[1].Value).ToString(), Shown("Countdown"));
		Assert.Contains("MultiplierLabel: +" + won[1].Value, Screen());
		Assert.Contains("MultiplierLabel: " + won[0].Value + "x", Screen());
		Play("wait 2.3");
		Assert.NotNull(Shown("GachaTips"));
		Play("wait 0.3");
		Assert.Null(Shown("GachaTips"));
		Play("wait 2");
		Assert.Matches(@"^\d+ x [A-Z]+$", Shown("ThingText"));
	}

	[Fact]
	public void TheRouletteIsLaidOutForTheDeviceWhenItOpensAndWhenItTurns()
	{
		Online("FreeTurntableCount", "1");
		Restarted();
		Play("rotate landscape", "wait 1");
		Assert.Equal("Free spins\\nRemaining: 1", Shown("FreeCount"));
		Assert.Equal(new Vector3(-94.2f, 0.4f, 0f), At("PlayButton"));
		Assert.Equal(new Vector3(130f, -116f, 0f), At("SkipButton"));
		Assert.Equal(new Vector3(-91f, 0f, 0f), At("Turntable"));
		Assert.Equal(new Vector3(130f, 85f, 0f), At("GachaTips"));
		Play("press PlayButton", "wait 6");
		Assert.StartsWith("Next free spin\\n3:59:5", Shown("FreeCount"));
		Assert.Equal(new Vector3(130f, -75f, 0f), At("StartButton"));
		Play("rotate portrait", "wait 1.5");
		Assert.StartsWith("Next free spin：3:59:5", Shown("FreeCount"));
		Assert.Equal(new Vector3(0f, -179f, 0f), At("StartButton"));
		Assert.Equal(Vector3.zero, At("Turntable"));
		Assert.Equal(new Vector3(0f, 158f, 0f), At("GachaTips"));
		// A roulette opened after a restart is laid out at once, with no turn in its scene.
		Play("press StartButton", "wait 4");
		Restarted();
		Assert.StartsWith("Next free spin：3:59:5", Shown("FreeCount"));
		Play("rotate landscape", "wait 1", "press SkipButton", "wait 4");
		Restarted();
		Assert.StartsWith("Next free spin\\n3:59:5", Shown("FreeCount"));
		Assert.Equal(new Vector3(-91f, 0f, 0f), At("Turntable"));
		Assert.Equal(new Vector3(130f, -116f, 0f), At("SkipButton"));
	}

	[Fact]
	public void TheLastFreeSpinIsTheBestAndItsCountdownBringsTheSpinsBack()
	{
		Online("FreeTurntableCount", "1");
		Online("FreeTurntableInterval", "8");
		Restarted();
		Play("press PlayButton", "wait 6");
		// Third on both rings: the tip says so, Again is gone and Start stands in the middle.
		Assert.Equal("You won 8x score and +30s time!", Shown("GachaTips"));
		Result();
		Assert.Equal(new Vector3(0f, -179f, 0f), At("StartButton"));
		Assert.Matches(@"^Next free spin.?[12]s$", Shown("FreeCount"));
		Assert.Equal(1, Yodo1GameDataManager.Instance.GetPlayTurntableCount());
		Play("wait 3");
		Assert.Equal("Free spins left: 1", Shown("FreeCount"));
		Assert.Equal(0, Yodo1GameDataManager.Instance.GetPlayTurntableCount());
		Assert.Equal(0L, Yodo1GameDataManager.Instance.GetLastFreeTurntableTime());
		// The next roulette keeps the count; Skip goes on at once.
		Play("press StartButton", "wait 4");
		Restarted();
		Assert.Equal("Free spins left: 1", Shown("FreeCount"));
		Play("press SkipButton");
		Assert.Null(Shown("GachaTips"));
		Play("wait 4");
		Assert.Matches(@"^\d+ x [A-Z]+$", Shown("ThingText"));
	}

	[Fact]
	public void WithoutFreeSpinsEachSpinTakesAVideoAndNeverLandsEarlier()
	{
		Online("FreeTurntableCount", "0");
		Restarted();
		Assert.StartsWith("Next free spin", Shown("FreeCount"));
		Yodo1SDKManager.Instance.SetNextAdResult(false);
		Play("press PlayButton", "wait 1");
		Assert.Equal("The video could not be played", Shown("TipsText"));
		Assert.Equal("Spin the roulette for a bonus!", Shown("GachaTips"));
		string button = "PlayButton";
		int outer = 0, inner = 0;
		for (int spin = 0; spin < 5 && button != null; spin++)
		{
			Assert.Contains("video ad shown", Play("press " + button, "wait 6"));
			TurntableData[] won = Result();
			Assert.True(won[0].Index >= outer && won[1].Index >= inner);
			outer = won[0].Index;
			inner = won[1].Index;
			button = Shown("AgainText") == null ? null : "AgainButton";
			Assert.True(button == null || GameObject.Find("AgainVideoIcon") != null);
		}
	}

	[Fact]
	public void OnlyThirdOnBothRingsHidesAgain()
	{
		Online("FreeTurntableCount", "0");
		Restarted();
		string button = "PlayButton";
		for (int spin = 0; spin < 8 && button != null; spin++)
		{
			// Puts one ring on its last slot (Third) by its own draws, the other left to chance:
			// met by chance, that pair takes a player many restarts.
			GameConfigManager config = GameConfigManager.Instance;
			config.ResetWeightData();
			while ((spin % 2 == 0 ? config.RandomOuterData() : config.RandomInnerdata()).Index < 5)
			{
			}
			Play("press " + button, "wait 6");
			Assert.Equal(5, Result()[spin % 2].Index);
			button = Shown("AgainText") == null ? null : "AgainButton";
		}
	}

	/// <summary>
	/// Plays the debug round to its end and taps until the restarted round opens the roulette.
	/// </summary>
	void Restarted()
	{
		if (GameSingleton.inst == null)
		{
			Online("DebugModelSwitch", "true");
			Start();
			Play("wait 1", "press BeginButton");
		}
		for (int i = 0; i < 90 && Shown("GachaTips") == null; i++)
		{
			Play("wait 1", "tap 360 640");
		}
		Assert.Equal("Spin the roulette for a bonus!", Shown("GachaTips"));
	}

	/// <summary>
	/// The slots that the result text names (outer, inner), checked against the level rule: a tip
	/// for the highest level on either ring, Third only on both, and only that hides Again.
	/// </summary>
	TurntableData[] Result()
	{
		Match match = Regex.Match(Shown("GachaTips"), @"^You won (\d+)x score and \+(\d+)s time!$");
		Assert.True(match.Success);
		TurntableData o = GameConfigManager.Instance.TurntableOuterData.Single(d => d.Value.ToString() == match.Groups[1].Value);
		TurntableData i = GameConfigManager.Instance.TurntableInnerData.Single(d => d.Value.ToString() == match.Groups[2].Value);
		bool third = o.Tips == Level.Third && i.Tips == Level.Third;
		string tip = o.Tips == Level.First || i.Tips == Level.First ? "Great spin!"
			: o.Tips == Level.Second || i.Tips == Level.Second ? "Nice spin!"
			: third ? "Perfect! The best bonus on both rings!" : null;
		Assert.Equal(tip, Shown("TipsText"));
		Assert.Equal(!third, Shown("AgainText") != null);
		Assert.Equal("Start", Shown("StartText"));
		return new[] { o, i };
	}

	static Vector3 At(string name)
	{
		return GameObject.Find(name).transform.localPosition;
	}
}
