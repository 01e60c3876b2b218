using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the game as the player does, in a fresh world with its own save folder, and plays it
/// with the player's commands.
/// </summary>
public abstract class PlayerTest : IDisposable
{
	static readonly string[] m_onlineKeys =
	{
		"Platform_VideoAdMasterSwitch", "Platform_InterstitialAdMasterSwitch", "Platform_BannerAdMasterSwitch",
		"PurchaseIapViewSwitch", "DebugModelSwitch", "VideoAdvertConfigTime", "NoAdBeforeConfigGames",
		"NoAdBeforeConfigRound", "PurchaseIapViewTipsControl", "FreeTurntableCount", "FreeTurntableInterval",
		"InterstitialAdInterval",
	};

	protected readonly StringWriter Output = new StringWriter();
	protected readonly string DataPath = Path.Combine(Path.GetTempPath(), "player-test-" + Guid.NewGuid().ToString("N"));
	readonly Commands m_commands;

	protected PlayerTest()
	{
		foreach (string key in m_onlineKeys)
		{
			Environment.SetEnvironmentVariable(key, null);
		}
		I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
		Host.Reset();
		Host.Output = Output;
		Host.PersistentDataPath = DataPath;
		m_commands = new Commands(Output);
	}

	/// <summary>
	/// Sets online parameters (environment variables) before Start.
	/// </summary>
	protected static void Online(string key, string value)
	{
		Environment.SetEnvironmentVariable(key, value);
	}

	/// <summary>
	/// Starts the game as the player does.
	/// </summary>
	protected void Start()
	{
		Scenes.Start();
	}

	/// <summary>
	/// Runs player commands, one a line; returns what they printed.
	/// </summary>
	protected string Play(params string[] lines)
	{
		int from = Output.GetStringBuilder().Length;
		foreach (string line in lines)
		{
			m_commands.Run(line);
		}
		return Output.GetStringBuilder().ToString(from, Output.GetStringBuilder().Length - from);
	}

	/// <summary>
	/// What the screen shows now, one entry a line.
	/// </summary>
	protected List<string> Screen()
	{
		return Host.DescribeScreen();
	}

	/// <summary>
	/// The text of the named object on the screen, or null when it shows none.
	/// </summary>
	protected string Shown(string name)
	{
		string line = Screen().FirstOrDefault(l => l.StartsWith(name + ": "));
		return line == null ? null : line.Substring(name.Length + 2);
	}

	/// <summary>
	/// Starts and presses the title; returns half a second into the round.
	/// </summary>
	protected void Begin()
	{
		Start();
		Play("wait 1", "press BeginButton", "wait 2.5");
	}

	/// <summary>
	/// Waits until the named object shows a text.
	/// </summary>
	protected void WaitFor(string name)
	{
		for (int i = 0; i < 500 && Shown(name) == null; i++)
		{
			Play("wait 0.25");
		}
	}

	/// <summary>
	/// A thing of the asked type that can be found now, or null.
	/// </summary>
	protected static Thing Asked()
	{
		GameSingleton game = GameSingleton.inst;
		return game.listThings.FirstOrDefault(t => t != game.thingToFindObject && t.thingName == game.thingToFindName && t.thingState == Thing.ThingState.TOFIND);
	}

	/// <summary>
	/// Taps the thing through the player; returns what that printed.
	/// </summary>
	protected string Tap(Thing thing)
	{
		Vector3 screen = GameSingleton.inst.cameraGame.WorldToScreenPoint(thing.transform.position);
		return Play(string.Format(CultureInfo.InvariantCulture, "tap {0} {1}", screen.x, screen.y));
	}

	/// <summary>
	/// Taps a thing of the asked type; false when the board has none.
	/// </summary>
	protected bool TapAsked()
	{
		Thing thing = Asked();
		if (thing != null)
		{
			Tap(thing);
		}
		return thing != null;
	}

	public virtual void Dispose()
	{
		Host.Reset();
		Host.Output = Console.Out;
		foreach (string key in m_onlineKeys)
		{
			Environment.SetEnvironmentVariable(key, null);
		}
		I2.Loc.LocalizationManager.CurrentLanguageCode = "en";
		if (Directory.Exists(DataPath))
		{
			Directory.Delete(DataPath, true);
		}
	}
}
