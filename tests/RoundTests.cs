/*
 * Plays whole rounds through the harness and checks scoring, bonuses and the round's end from
 * screen texts and the GameSingleton state. Count, Clock and Header parse what the screen shows.
 * FindAll and WaitClock loop Play until the asked type changes or the clock falls, and return
 * everything printed, so tests can search it for sound and analytics lines. Most loops also stop
 * on the clock, so a slow or unlucky board ends the search before the round runs out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>
/// Finding things (score, pop, error sound, hint, chain bonuses, extra-time
/// things, spawn events, the red clock), the round's end without a revive (settlement, high
/// score, the save), the restart into the roulette and the debug round.
/// </summary>
public class RoundTests : PlayerTest
{
	[Fact]
	public void AFindScoresAndPopsAWrongTapErrsAndIdlingHints()
	{
		Begin();
		GameSingleton game = GameSingleton.inst;
		string type = game.thingToFindName;
		// Taken before the tap, to compare with the state afterwards.
		int count = Count(), things = game.listThings.Count;
		Thing thing = Asked();
		Assert.Contains("sound found x0.60", Tap(thing));
		Assert.Equal("1", Shown("ScoreText"));
		Assert.Equal("1", Shown("PopScore(Clone)"));
		Assert.Equal(Thing.ThingState.FOUND, thing.thingState);
		// A found thing stays in listThings with the FOUND state, so the list size is unchanged
		// right after the tap.
		Assert.Equal(things, game.listThings.Count);
		// The remaining-count text is checked only when the tap left more of the type to find.
		if (count > 1)
		{
			Assert.Equal(count - 1 + " x " + type.ToUpperInvariant(), Shown("ThingText"));
		}
		FindAll();
		Assert.NotEqual(type, game.thingToFindName);
		// After the type changes, the shown count equals the things of the new type other than
		// thingToFindObject.
		Assert.Equal(game.listThings.Count(t => t != game.thingToFindObject && t.thingName == game.thingToFindName), Count());

		// The hint sound comes between 3.5 and 4.1 s of idling after the last find.
		Assert.DoesNotContain("sound hint", Play("wait 3.5"));
		Assert.Contains("sound hint", Play("wait 0.6"));
		Assert.True(game.hintThing.hint);
		Assert.Equal(game.thingToFindName, game.hintThing.thingName);

		// A thing of another type, as far as can be from those asked for.
		Thing[] asked = game.listThings.Where(t => t.thingName == game.thingToFindName).ToArray();
		// Picks the other-type thing whose nearest asked thing is farthest away.
		Thing wrong = game.listThings.Except(asked).OrderByDescending(t => asked.Min(a => Vector3.Distance(a.transform.position, t.transform.position))).First();
		string score = Shown("ScoreText");
		Assert.Contains("sound error", Tap(wrong));
		Assert.Equal(score, Shown("ScoreText"));
		// Unity's overloaded == makes a destroyed object compare equal to null.
		Assert.True(thing == null, "the found thing flew off the board");
	}

	[Fact]
	public void FastChainsOfThreeRaiseTheMultiplierAndOfFiveAddTime()
	{
		Begin();
		GameSingleton game = GameSingleton.inst;
		// Builds up until at least three of a type are asked, keeping over 10 s on the clock for
		// the slow chain that follows.
		while (Count() < 3 && Clock() > 10)
		{
			FindAll();
		}
		// Too slow for a bonus: 2.5 s a thing.
		string multiplier = Shown("MultiplierText");
		// Taps the current type's things 2.5 s apart until the type changes or the clock nears
		// ten.
		for (string type = game.thingToFindName; game.thingToFindName == type && Clock() > 10;)
		{
			Play("wait 2.5");
			TapAsked();
		}
		Play("wait 1.5");
		Assert.Equal(multiplier, Shown("MultiplierText"));

		// Chains of five add time six times in a round, then raise the multiplier too.
		bool three = false, capped = false;
		// extras counts time bonuses. The loop ends once a raise from a chain of three and one
		// from a chain of five have both been seen, or when the clock drops to 5 s.
		for (int extras = 0; Clock() > 5 && !(three && capped);)
		{
			int count = Count(), clock = Clock();
			multiplier = Shown("MultiplierText");
			string printed = FindAll() + Play("wait 1.5");
			if (count >= 5 && extras < 6)
			{
				Assert.Contains("sound found-extratime", printed);
				// A bonus adds 3 to 4 s over the finds and the 1.5 s wait. For example, 40 becomes
				// 43 or 44.
				Assert.InRange(Clock(), clock + 3, clock + 4);
				extras++;
			}
			else
			{
				// With no bonus the clock only falls, by at most 2 s.
				Assert.InRange(Clock(), clock - 2, clock);
				three |= count >= 3;
				capped |= count >= 5;
				// For example, "3x" with a chain of three or more becomes "4x"; a shorter chain
				// leaves it at "3x".
				Assert.Equal(int.Parse(multiplier.TrimEnd('x')) + (count >= 3 ? 1 : 0) + "x", Shown("MultiplierText"));
			}
		}
		Assert.True(three && capped);
	}

	[Fact]
	public void AnExtraTimeThingAddsFiveSeconds()
	{
		Begin();
		GameSingleton game = GameSingleton.inst;
		Thing power = null;
		while (power == null && Clock() > 5)
		{
			FindAll();
			// Clears types until a thing in the POWER state appears on the board.
			power = game.listThings.FirstOrDefault(t => t.thingState == Thing.ThingState.POWER);
		}
		// Let the chain bonuses' labels land first.
		Play("wait 2");
		int clock = Clock();
		Assert.Contains("sound found-extratime", Tap(power));
		Play("wait 1.5");
		Assert.InRange(Clock(), clock + 3, clock + 4);
	}

	[Fact]
	public void SpawnEventsAddThingsAndTheClockFlashesRedFromTen()
	{
		Begin();
		GameSingleton game = GameSingleton.inst;
		// Pairs of clock second and things added: 20 at 60 s and 18 at 30 s.
		int[] events = { 60, 20, 30, 18 };
		for (int i = 0; i < events.Length; i += 2)
		{
			// Waits until just above the event's second, then just below it, so the event falls
			// between the two counts.
			WaitClock(events[i] + 1);
			int things = game.listThings.Count;
			Assert.Contains("sound game-middle", WaitClock(events[i] - 1));
			Assert.Equal(things + events[i + 1], game.listThings.Count);
		}
		Color regular = Header();
		WaitClock(11);
		Assert.Equal(regular, Header());
		WaitClock(10);
		Assert.True(Header().r > 0.9f && Header().g < 0.5f, "the header flashes red");
	}

	[Fact]
	public void WithoutVideoTheRoundIsSettledCountedAndSaved()
	{
		Begin();
		Tap(Asked());
		// The 92 s wait runs past the round's end.
		string printed = Play("wait 92");
		Assert.Null(Shown("ReviveCountdown"));
		Assert.Equal("1", Shown("FinalScore"));
		Assert.Equal("NEW BEST", Shown("HighScore"));
		Assert.Contains("sound game-end", printed);
		Assert.Empty(GameSingleton.inst.listThings);

		// A new launch reads the save.
		Host.Reset();
		Start();
		Assert.Equal(1, Yodo1GameDataManager.Instance.GetHighScore());
		Assert.Equal(1, Yodo1GameDataManager.Instance.GetAllGameRound());
	}

	[Fact]
	public void ATapAfterTheOutroRestartsAFreshRoundAfterTheRoulette()
	{
		Online("Platform_VideoAdMasterSwitch", "true");
		Begin();
		Assert.Contains("analytics game_score_0_50", Tap(Asked()));
		WaitFor("ReviveCountdown");
		Play("press ReviveButton", "wait 32");
		// The revive is used: the round ends without one.
		Assert.Null(Shown("ReviveCountdown"));
		Assert.Equal("NEW BEST", Shown("HighScore"));
		// A tap right after the outro does nothing; only one after 3 s restarts.
		Assert.DoesNotContain("Restarting", Play("tap 5 5"));
		Assert.Contains("Restarting scene", Play("wait 3", "tap 5 5", "wait 1"));
		Assert.Equal(1, Yodo1GameDataManager.Instance.GetResetCount());
		Assert.NotNull(Shown("FreeCount"));

		Play("press SkipButton", "wait 2");
		Assert.Contains("analytics game_score_0_50", Tap(Asked()));
		WaitFor("ReviveCountdown");
		// The 10.5 s wait lets the revive countdown run out before giving up.
		Play("wait 10.5", "press GiveUpButton");
		// The score of 1 only equals the stored best, so no new best is shown.
		Assert.Equal("Best: 1", Shown("HighScore"));
	}

	[Fact]
	public void DebugModePlaysATenSecondRoundWithSixtyThings()
	{
		Online("DebugModelSwitch", "true");
		Begin();
		Assert.Equal("10", Shown("Countdown"));
		Assert.Equal(60, GameSingleton.inst.listThings.Count - 1);
		Play("wait 10");
		Assert.Equal("0", Shown("FinalScore"));
	}

	int Count()
	{
		// ThingText reads "N x TYPE"; this takes N.
		return int.Parse(Shown("ThingText").Split(' ')[0]);
	}

	int Clock()
	{
		return int.Parse(Shown("Countdown"));
	}

	Color Header()
	{
		return UISystem.UIManager.Instance.GetController<GameViewController>().ImageHeaderColor;
	}

	/// <summary>
	/// Finds every thing of the asked type, as fast as they can be tapped.
	/// </summary>
	string FindAll()
	{
		string type = GameSingleton.inst.thingToFindName, printed = string.Empty;
		// At most 40 tries. When Asked finds nothing to tap, it waits 0.3 s instead.
		for (int i = 0; i < 40 && GameSingleton.inst.thingToFindName == type; i++)
		{
			Thing thing = Asked();
			printed += thing == null ? Play("wait 0.3") : Tap(thing);
		}
		return printed;
	}

	string WaitClock(int seconds)
	{
		string printed = string.Empty;
		// Polls in 0.1 s steps until the clock reaches the given second.
		while (Clock() > seconds)
		{
			printed += Play("wait 0.1");
		}
		return printed;
	}
}
