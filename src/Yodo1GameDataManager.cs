/*
 * Keeps the player's game state in a Yodo1GameData object and copies the lasting fields into a
 * Hashtable that SaveGameManager writes to disk. Awake creates both, then loads the save file,
 * which calls back into LoadSaveData to merge the stored values. Setters for lasting values update
 * the object, copy the value into the table and save the whole table at once. These cover rounds,
 * launches, high score, turntable and advert times, and the remove-ad purchase. Per-game values
 * such as revive count, game time and the score-band flags stay in memory only.
 */
using System.Collections;
using UnityEngine;

public class Yodo1GameDataManager : MonoBehaviour
{
	private static Yodo1GameDataManager _instance;
	private Yodo1GameData m_yodo1GameData;
	/// <summary>
	/// Holds every key written so far, so each save rewrites all persisted keys, not just the one
	/// that changed.
	/// </summary>
	private Hashtable m_saveDataHash;

	public static Yodo1GameDataManager Instance
	{
		get
		{
			return _instance;
		}
	}

	public Hashtable SaveDataHash
	{
		get
		{
			return m_saveDataHash;
		}
	}

	void Awake()
	{
		// _instance and m_yodo1GameData must be set before LoadData runs, because loading calls
		// Instance.LoadSaveData, which writes into m_yodo1GameData.
		_instance = this;
		m_yodo1GameData = new Yodo1GameData();

		// Stays an empty table when no save file exists; otherwise LoadSaveData replaces it with
		// the loaded table.
		m_saveDataHash = new Hashtable();

		SaveGameManager.LoadData();
	}

	/// <summary>
	/// 获取总局数
	/// </summary>
	public int GetAllGameRound()
	{
		return m_yodo1GameData.AllGameRound;
	}

	/// <summary>
	/// 增加总局数
	/// </summary>
	public void AddGameRound()
	{
		// AllGameRound is the lifetime total restored from disk, while CurrentGameRound is not
		// restored by LoadSaveData. For example, a stored total of 10 becomes 11 here and is saved
		// at once.
		m_yodo1GameData.CurrentGameRound++;
		m_yodo1GameData.AllGameRound++;
		m_saveDataHash["AllGameRound"] = m_yodo1GameData.AllGameRound;
		m_saveDataHash["EA_gameRound"] = m_yodo1GameData.CurrentGameRound; //设置EA标记值为当前游戏局数

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获取单次游戏复活次数
	/// </summary>
	public int GetResetCount()
	{
		return m_yodo1GameData.ResetCount;
	}

	/// <summary>
	/// 增加单次游戏复活次数
	/// </summary>
	public void AddResetCount()
	{
		// Only the in-memory object changes; nothing is written to the table, so this count is not
		// saved.
		m_yodo1GameData.ResetCount++;
	}

	/// <summary>
	/// 获取单次游戏时间
	/// </summary>
	public int GetGameTime()
	{
		return m_yodo1GameData.GameTime;
	}

	/// <summary>
	/// 增加单次游戏时间
	/// </summary>
	public void AddGameTime()
	{
		m_yodo1GameData.GameTime++;
	}

	#region 分数统计

	/// <summary>
	/// 获取分数统计
	/// </summary>
	public bool GetScoreStatistics_0_50()
	{
		return m_yodo1GameData.GameScoreStatistics_0_50;
	}
	public bool GetScoreStatistics_51_100()
	{
		return m_yodo1GameData.GameScoreStatistics_51_100;
	}
	public bool GetScoreStatistics_101_200()
	{
		return m_yodo1GameData.GameScoreStatistics_101_200;
	}
	public bool GetScoreStatistics_201_300()
	{
		return m_yodo1GameData.GameScoreStatistics_201_300;
	}
	public bool GetScoreStatistics_301_400()
	{
		return m_yodo1GameData.GameScoreStatistics_301_400;
	}
	public bool GetScoreStatistics_401_500()
	{
		return m_yodo1GameData.GameScoreStatistics_401_500;
	}
	public bool GetScoreStatistics_501_600()
	{
		return m_yodo1GameData.GameScoreStatistics_501_600;
	}
	public bool GetScoreStatistics_601_700()
	{
		return m_yodo1GameData.GameScoreStatistics_601_700;
	}
	public bool GetScoreStatistics_701_800()
	{
		return m_yodo1GameData.GameScoreStatistics_701_800;
	}
	public bool GetScoreStatistics_801_900()
	{
		return m_yodo1GameData.GameScoreStatistics_801_900;
	}
	public bool GetScoreStatistics_901_1000()
	{
		return m_yodo1GameData.GameScoreStatistics_901_1000;
	}
	public bool GetScoreStatistics_1001Plus()
	{
		return m_yodo1GameData.GameScoreStatistics_1001Plus;
	}

	/// <summary>
	/// Each Sign method only sets its band's flag to true; ResetSingleGameData sets them all back
	/// to false.
	/// </summary>
	public void SignScoreStatistics_0_50()
	{
		m_yodo1GameData.GameScoreStatistics_0_50 = true;
	}
	public void SignScoreStatistics_51_100()
	{
		m_yodo1GameData.GameScoreStatistics_51_100 = true;
	}
	public void SignScoreStatistics_101_200()
	{
		m_yodo1GameData.GameScoreStatistics_101_200 = true;
	}
	public void SignScoreStatistics_201_300()
	{
		m_yodo1GameData.GameScoreStatistics_201_300 = true;
	}
	public void SignScoreStatistics_301_400()
	{
		m_yodo1GameData.GameScoreStatistics_301_400 = true;
	}
	public void SignScoreStatistics_401_500()
	{
		m_yodo1GameData.GameScoreStatistics_401_500 = true;
	}
	public void SignScoreStatistics_501_600()
	{
		m_yodo1GameData.GameScoreStatistics_501_600 = true;
	}
	public void SignScoreStatistics_601_700()
	{
		m_yodo1GameData.GameScoreStatistics_601_700 = true;
	}
	public void SignScoreStatistics_701_800()
	{
		m_yodo1GameData.GameScoreStatistics_701_800 = true;
	}
	public void SignScoreStatistics_801_900()
	{
		m_yodo1GameData.GameScoreStatistics_801_900 = true;
	}
	public void SignScoreStatistics_901_1000()
	{
		m_yodo1GameData.GameScoreStatistics_901_1000 = true;
	}
	public void SignScoreStatistics_1001Plus()
	{
		m_yodo1GameData.GameScoreStatistics_1001Plus = true;
	}

	#endregion

	/// <summary>
	/// 获取是否可以复活
	/// </summary>
	public bool GetCanRevive()
	{
		return m_yodo1GameData.CanRevive;
	}

	/// <summary>
	/// 设置是否可以复活
	/// </summary>
	/// <param name="_value">If set to <c>true</c> value.</param>
	public void SetCanRevive(bool _value)
	{
		m_yodo1GameData.CanRevive = _value;
	}

	/// <summary>
	/// 获取Banner广告状态
	/// </summary>
	public bool GetBannerAdState()
	{
		return m_yodo1GameData.BannerAdIsOpen;
	}

	/// <summary>
	/// 设置Banner广告状态
	/// </summary>
	public void SetBannerAdState(bool _value)
	{
		m_yodo1GameData.BannerAdIsOpen = _value;
	}

	/// <summary>
	/// 获取游戏启动次数
	/// </summary>
	public int GetStartGameCount()
	{
		return m_yodo1GameData.StartGameCount;
	}

	public void AddStartGameCount()
	{
		// Saves immediately, so a StartGameCount of 4 loaded from disk leaves 5 in the file after
		// this call.
		m_yodo1GameData.StartGameCount += 1;
		m_saveDataHash["StartGameCount"] = m_yodo1GameData.StartGameCount;

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获取是否购买去广告
	/// </summary>
	public bool GetBoughtRemoveAdIapState()
	{
		return m_yodo1GameData.IsBoughtRemoveAdIap;
	}

	public void SetBoughtRemoveAdIapState(bool _value)
	{
		m_yodo1GameData.IsBoughtRemoveAdIap = _value;
		// The purchase flag is written as a bool, and LoadSaveData reads it back with GetBool.
		m_saveDataHash["IsBoughtRemoveAdIap"] = m_yodo1GameData.IsBoughtRemoveAdIap;

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获得最高得分
	/// </summary>
	public int GetHighScore()
	{
		return m_yodo1GameData.HighScore;
	}

	/// <summary>
	/// 设置最高得分
	/// </summary>
	public void SetHighScore(int _value)
	{
		m_yodo1GameData.HighScore = _value;
		m_saveDataHash["HighScore"] = m_yodo1GameData.HighScore;

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获取累计玩转盘次数
	/// </summary>
	public int GetPlayTurntableCount()
	{
		return m_yodo1GameData.PlayTurntableCount;
	}

	/// <summary>
	/// 累计玩了1次
	/// </summary>
	public void AddPlayTurntableCount()
	{
		m_yodo1GameData.PlayTurntableCount += 1;
		m_saveDataHash["PlayTurntableCount"] = m_yodo1GameData.PlayTurntableCount;

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 重置玩转盘次数
	/// </summary>
	public void ResetPlayTurntableCount()
	{
		m_yodo1GameData.PlayTurntableCount = 0;
		m_saveDataHash["PlayTurntableCount"] = m_yodo1GameData.PlayTurntableCount;

		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获取是否完成首个免费转盘
	/// </summary>
	public bool GetFirstFreeTurntable()
	{
		return m_yodo1GameData.FirstFreeTurntable;
	}

	/// <summary>
	/// 完成首个免费转盘
	/// </summary>
	public void FinishFirstFreeTurntable()
	{
		m_yodo1GameData.FirstFreeTurntable = false;
		// The value is stored as the int 1, not a bool, and LoadSaveData treats any nonzero value
		// under this key as finished.
		m_saveDataHash["FirstFreeTurntable"] = 1;
		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 获得上一次免费转盘的时间
	/// </summary>
	public long GetLastFreeTurntableTime()
	{
		return m_yodo1GameData.LastFreeTurntableTime;
	}

	/// <summary>
	/// 设置上一次免费转盘时间
	/// </summary>
	public void SetLastFreeTurntableTime(long _value)
	{
		m_yodo1GameData.LastFreeTurntableTime = _value;
		// Times are saved as strings and turned back into numbers with long.Parse in LoadSaveData.
		m_saveDataHash["LastFreeTurntableTime"] = m_yodo1GameData.LastFreeTurntableTime.ToString();
		SaveGameManager.SaveData(m_saveDataHash);
	}

	public bool IsWaiting
	{
		get { return m_yodo1GameData.IsWaiting; }
		set { m_yodo1GameData.IsWaiting = value; }
	}

	/// <summary>
	/// 获得上一次播放视频广告的时间
	/// </summary>
	public long GetLastPlayVideoAdvertTime()
	{
		return m_yodo1GameData.LastPlayVideoAdvertTime;
	}
	/// <summary>
	/// 设置上一次播放视频广告时间
	/// </summary>
	public void SetLastPlayVideoAdvertTime(long _value)
	{
		m_yodo1GameData.LastPlayVideoAdvertTime = _value;
		m_saveDataHash["LastPlayVideoAdvertTime"] = m_yodo1GameData.LastPlayVideoAdvertTime.ToString();
		SaveGameManager.SaveData(m_saveDataHash);
	}

	/// <summary>
	/// 重置单次游戏数据
	/// </summary>
	public void ResetSingleGameData()
	{
		// Only per-game fields are reset here; counters, high score and times stay as they are,
		// and nothing is saved.
		m_yodo1GameData.GameScoreStatistics_0_50 = false;
		m_yodo1GameData.GameScoreStatistics_51_100 = false;
		m_yodo1GameData.GameScoreStatistics_101_200 = false;
		m_yodo1GameData.GameScoreStatistics_201_300 = false;
		m_yodo1GameData.GameScoreStatistics_301_400 = false;
		m_yodo1GameData.GameScoreStatistics_401_500 = false;
		m_yodo1GameData.GameScoreStatistics_501_600 = false;
		m_yodo1GameData.GameScoreStatistics_601_700 = false;
		m_yodo1GameData.GameScoreStatistics_701_800 = false;
		m_yodo1GameData.GameScoreStatistics_801_900 = false;
		m_yodo1GameData.GameScoreStatistics_901_1000 = false;
		m_yodo1GameData.GameScoreStatistics_1001Plus = false;
		m_yodo1GameData.CanRevive = true;
	}

	/// <summary>
	/// 重置全部数据
	/// </summary>
	public void ResetAllData()
	{
		// Only memory is cleared; the file stays as it is until the next saving setter writes the
		// new table, which then holds just that one key.
		m_yodo1GameData = new Yodo1GameData();
		m_saveDataHash = new Hashtable();
	}

	/// <summary>
	/// 加载hash表中有意义的数据
	/// </summary>
	/// <param name="_hash"></param>
	public void LoadSaveData(Hashtable _hash)
	{
		// The loaded table becomes the one that later saves extend, so keys already on disk are
		// written back with every save.
		m_saveDataHash = _hash;

		// Counters and the high score take the larger of the stored and in-memory values, so
		// loading never lowers them. A missing key reads as 0 and changes nothing.
		if (HashtableExtension.GetInt(_hash, "StartGameCount", 0) > m_yodo1GameData.StartGameCount)
		{
			m_yodo1GameData.StartGameCount = HashtableExtension.GetInt(_hash, "StartGameCount", 0);
		}

		if (HashtableExtension.GetInt(_hash, "AllGameRound", 0) > m_yodo1GameData.AllGameRound)
		{
			m_yodo1GameData.AllGameRound = HashtableExtension.GetInt(_hash, "AllGameRound", 0);
		}
		// Once the purchase is true in memory, the file cannot set it back to false.
		if (!m_yodo1GameData.IsBoughtRemoveAdIap)
		{
			m_yodo1GameData.IsBoughtRemoveAdIap = HashtableExtension.GetBool(_hash, "IsBoughtRemoveAdIap", false);
		}

		if (HashtableExtension.GetInt(_hash, "HighScore", 0) > m_yodo1GameData.HighScore)
		{
			m_yodo1GameData.HighScore = HashtableExtension.GetInt(_hash, "HighScore", 0);
		}

		if (HashtableExtension.GetInt(_hash, "PlayTurntableCount", 0) > m_yodo1GameData.PlayTurntableCount)
		{
			m_yodo1GameData.PlayTurntableCount = HashtableExtension.GetInt(_hash, "PlayTurntableCount", 0);
		}

		// This can only turn the flag off; a missing or 0 entry leaves the object's own value in
		// place.
		if (HashtableExtension.GetInt(_hash, "FirstFreeTurntable", 0) != 0)
		{
			m_yodo1GameData.FirstFreeTurntable = false;
		}

		long _time = 0;
		try
		{
			// A missing key gives string.Empty, which long.Parse rejects, so the catch sets 0. A
			// stored "12345" parses to 12345 and replaces a smaller in-memory time.
			_time = long.Parse(HashtableExtension.GetString(_hash, "LastFreeTurntableTime", string.Empty));
		}
		catch
		{
			_time = 0;
		}

		if (_time > m_yodo1GameData.LastFreeTurntableTime)
		{
			m_yodo1GameData.LastFreeTurntableTime = _time;
		}

		try
		{
			// _time is reused here, and the catch resets it to 0 so a bad advert time cannot keep
			// the turntable value.
			_time = long.Parse(HashtableExtension.GetString(_hash, "LastPlayVideoAdvertTime", string.Empty));
		}
		catch
		{
			_time = 0;
		}

		if (_time > m_yodo1GameData.LastPlayVideoAdvertTime)
		{
			m_yodo1GameData.LastPlayVideoAdvertTime = _time;
		}
	}
}
