/*
 * Checks the save file under the harness's DataPath. Saved reads it back by AES-decrypting the
 * bytes and decoding the JSON into a Hashtable, whose numbers come back as long. Tests either play
 * and relaunch with Host.Reset, call LoadSaveData directly on the running data manager, or plant a
 * broken file before Start.
 */
using System.Collections;
using System.IO;
using System.Text;
using UnityEngine;
using Xunit;

/// <summary>
/// The save, AES-encrypted JSON in SaveData.json under the persistent data path, loaded at
/// the next start without lowering a counter.
/// </summary>
public class SaveTests : PlayerTest
{
	[Fact]
	public void ANewStartRestoresWhatTheLastOneSaved()
	{
		Online("DebugModelSwitch", "true");
		Start();
		Play("wait 1", "press BeginButton", "wait 5");
		Assert.True(TapAsked());
		int score = GameSingleton.inst.GetCurrentScore;
		// The ten-second debug round has ended within this wait, so the round and high score are
		// saved.
		Play("wait 15");
		byte[] bytes = File.ReadAllBytes(SaveFile());
		// The raw bytes lack the key name, so the file is not plain JSON.
		Assert.DoesNotContain("HighScore", Encoding.UTF8.GetString(bytes));
		Hashtable saved = Saved();
		Assert.Equal(new object[] { 1L, 1L, (long)score }, new[] { saved["StartGameCount"], saved["AllGameRound"], saved["HighScore"] });

		Host.Reset();
		Start();
		Play("wait 0.5");
		Yodo1GameDataManager data = Yodo1GameDataManager.Instance;
		// The second launch adds one start to the loaded 1, giving 2.
		Assert.Equal(new[] { 2, 1, score }, new[] { data.GetStartGameCount(), data.GetAllGameRound(), data.GetHighScore() });
	}

	[Fact]
	public void ALoadKeepsHigherCountersAndReadsBadTimesAsNothing()
	{
		Start();
		Play("wait 0.5");
		Yodo1GameDataManager data = Yodo1GameDataManager.Instance;
		data.SetLastFreeTurntableTime(1000);
		// The game loads only in Awake, over fresh defaults; only a later load shows the rule.
		data.LoadSaveData((Hashtable)JsonTools.jsonDecode("{\"StartGameCount\":0,\"AllGameRound\":4,\"HighScore\":7,\"LastFreeTurntableTime\":\"soon\",\"IsBoughtRemoveAdIap\":true,\"FirstFreeTurntable\":1,\"Other\":\"kept\"}"));
		// StartGameCount 0 is below the running 1, so 1 stays. AllGameRound 4 and HighScore 7 are
		// higher and are taken. "soon" is not a time, so 1000 stays.
		Assert.Equal(new long[] { 1, 4, 7, 1000 }, new long[] { data.GetStartGameCount(), data.GetAllGameRound(), data.GetHighScore(), data.GetLastFreeTurntableTime() });
		Assert.True(data.GetBoughtRemoveAdIapState());
		// The number 1 given for FirstFreeTurntable leaves it false.
		Assert.False(data.GetFirstFreeTurntable());
		data.AddGameRound();
		// AddGameRound writes the save: the unknown "Other" key survives, and the loaded 4 rounds
		// become 5.
		Assert.Equal("kept", Saved()["Other"]);
		Assert.Equal(5L, Saved()["AllGameRound"]);
	}

	[Fact]
	public void ABrokenSaveFileStartsAfreshAndIsReplaced()
	{
		Directory.CreateDirectory(DataPath);
		File.WriteAllBytes(SaveFile(), Encoding.UTF8.GetBytes("not a save"));
		Start();
		Play("wait 1");
		// The bad file logs an error, yet the title still opens and a fresh save with one start
		// replaces it.
		Assert.Contains("error:", Output.ToString());
		Assert.Equal("Tap to start", Shown("StartTips"));
		Assert.Equal(1L, Saved()["StartGameCount"]);
	}

	string SaveFile()
	{
		return Path.Combine(DataPath, "SaveData.json");
	}

	Hashtable Saved()
	{
		return (Hashtable)JsonTools.jsonDecode(AES.AESDecrypt(File.ReadAllBytes(SaveFile())));
	}
}
