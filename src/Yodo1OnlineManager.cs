using UnityEngine;
using Yodo1.U3d.plugin;

/// <summary>
/// Reads remote parameters through the Yodo1 SDK. Each getter queries again on every access, and
/// the field keeps only the last parsed value.
/// </summary>
public class Yodo1OnlineManager : MonoBehaviour
{
	private static Yodo1OnlineManager m_instance;

	/// <summary>
	/// 玩视频广告后增加的游戏时间
	/// </summary>
	private int m_addGameTime = 30;

	/// <summary>
	/// 上局游戏中每多少局无广告
	/// </summary>
	private int m_NoAdBeforeGameCount = 3;

	/// <summary>
	/// 上局游戏中每多少局无广告
	/// </summary>
	private int m_NoAdBeforeRoundCount = 3;

	/// <summary>
	/// 第几局之后开启
	/// </summary>
	private int m_ShowPurchaseIapViewAfterRoundCount = 2;

	/// <summary>
	/// 每日最大免费转盘次数
	/// </summary>
	private int m_FreeTurntableCount = 3;

	/// <summary>
	/// 免费转盘时间间隔
	/// </summary>
	private int m_freeTurntableInterval = 14400;

	/// <summary>
	/// 插屏广告时间间隔
	/// </summary>
	private int m_InterstitialAdvertInterval = 180;

	void Awake()
	{
		m_instance = this;
	}

	public static Yodo1OnlineManager Instance
	{
		get
		{
			return m_instance;
		}
	}

	/// <summary>
	/// 是否打开视频广告
	/// </summary>
	public bool IsOpenVideoAd
	{
		get
		{
			// The video ad switch is off when the key is not configured remotely.
			return GetOnlineBoolParams("Platform_VideoAdMasterSwitch", false, true);
		}
	}

	/// <summary>
	/// 获取玩视频广告后增加的时间
	/// </summary>
	public int GetAddGameTimeForVideoAd
	{
		get
		{
			// A non-integer remote value falls back to 30, the same value used when the key is
			// unset.
			string _str = GetOnlineStringParams("VideoAdvertConfigTime", "30", "30");
			try
			{
				m_addGameTime = int.Parse(_str);
			}
			catch
			{
				m_addGameTime = 30;
			}
			return m_addGameTime;
		}
	}

	/// <summary>
	/// 是否打开插屏广告
	/// </summary>
	public bool IsOpenInterstitialAd
	{
		get
		{
			return GetOnlineBoolParams("Platform_InterstitialAdMasterSwitch", false, true);
		}
	}

	/// <summary>
	/// 是否打开Banner广告
	/// </summary>
	public bool IsOpenBannerAd
	{
		get
		{
			return GetOnlineBoolParams("Platform_BannerAdMasterSwitch", false, true);
		}
	}

	/// <summary>
	/// 获取每多少局无广告
	/// </summary>
	public int GetNoAdBeforeGameCount
	{
		get
		{
			// Games and rounds come from separate keys, though both default to 3.
			string _str = GetOnlineStringParams("NoAdBeforeConfigGames", "3", "3");
			try
			{
				m_NoAdBeforeGameCount = int.Parse(_str);
			}
			catch
			{
				m_NoAdBeforeGameCount = 3;
			}
			return m_NoAdBeforeGameCount;
		}
	}

	/// <summary>
	/// 获取每多少局无广告
	/// </summary>
	public int GetNoAdBeforeRoundCount
	{
		get
		{
			string _str = GetOnlineStringParams("NoAdBeforeConfigRound", "3", "3");
			try
			{
				m_NoAdBeforeRoundCount = int.Parse(_str);
			}
			catch
			{
				m_NoAdBeforeRoundCount = 3;
			}
			return m_NoAdBeforeRoundCount;
		}
	}

	/// <summary>
	/// 是否打开游戏内购买界面
	/// </summary>
	public bool IsOpenPurchaseIapView
	{
		get
		{
			return GetOnlineBoolParams("PurchaseIapViewSwitch", false, true);
		}
	}

	/// <summary>
	/// 获取第几局之后显示游戏内购买界面
	/// </summary>
	public int GetShowPurchaseIapViewAfterRoundCount
	{
		get
		{
			string _str = GetOnlineStringParams("PurchaseIapViewTipsControl", "2", "2");
			try
			{
				m_ShowPurchaseIapViewAfterRoundCount = int.Parse(_str);
			}
			catch
			{
				m_ShowPurchaseIapViewAfterRoundCount = 2;
			}
			return m_ShowPurchaseIapViewAfterRoundCount;
		}
	}

	/// <summary>
	/// 是否开启调试模式
	/// </summary>
	public bool IsOpenDebugModel
	{
		get
		{
			return GetOnlineBoolParams("DebugModelSwitch", false, true);
		}
	}

	/// <summary>
	/// 获取每日最大免费转盘次数
	/// </summary>
	public int GetFreeTurntableCount
	{
		get
		{
			string _str = GetOnlineStringParams("FreeTurntableCount", "3", "3");
			try
			{
				m_FreeTurntableCount = int.Parse(_str);
			}
			catch
			{
				m_FreeTurntableCount = 3;
			}
			return m_FreeTurntableCount;
		}
	}

	/// <summary>
	/// 获取免费转盘间的时间间隔
	/// </summary>
	public int GetFreeTurntableInterval
	{
		get
		{
			// A parse failure falls back to 14400, the same value used when the key is unset.
			string _str = GetOnlineStringParams("FreeTurntableInterval", "14400", "60");
			try
			{
				m_freeTurntableInterval = int.Parse(_str);
			}
			catch
			{
				m_freeTurntableInterval = 14400;
			}
			return m_freeTurntableInterval;
		}
	}

	/// <summary>
	/// 获取插屏广告时间间隔
	/// </summary>
	public int GetInterstitialAdvertInterval
	{
		get
		{
			string _str = GetOnlineStringParams("InterstitialAdInterval", "180", "180");
			try
			{
				m_InterstitialAdvertInterval = int.Parse(_str);
			}
			catch
			{
				m_InterstitialAdvertInterval = 180;
			}
			return m_InterstitialAdvertInterval;
		}
	}

	#region 获取运营参数值，参数以key-value键值对的形式保存到SDK服务器上

	/// <summary>
	/// 获取运营参数字符串类型的值
	/// </summary>
	/// <param name="_key">运营参数的key</param>
	/// <param name="_defaultValue">默认参数的字符串值，即运营参数key未在SDK服务器上进行配置的情况下，使用的值</param>
	/// <param name="_editorValue">Unity编辑器上模拟测试的参数值，若为空或者不传，则使用默认值_defaultValue</param>
	/// <returns>运营参数值</returns>
	public string GetOnlineStringParams(string _key, string _defaultValue, string _editorValue = "")
	{
#if UNITY_EDITOR
		return string.IsNullOrEmpty(_editorValue) ? _defaultValue : _editorValue;
#else
		return Yodo1U3dUtils.StringParams(_key, _defaultValue);
#endif
	}

	/// <summary>
	/// 获取运营参数bool类型的值
	/// </summary>
	/// <param name="_key">运营参数的key</param>
	/// <param name="_defaultValue">默认参数的bool值，即运营参数key未在SDK服务器上进行配置的情况下，使用的值</param>
	/// <param name="_editorValue">
	///  Unity编辑器上模拟测试的参数值，默认false</param>
	public bool GetOnlineBoolParams(string _key, bool _defaultValue, bool _editorValue = false)
	{
#if UNITY_EDITOR
		return _editorValue;
#else
		return Yodo1U3dUtils.BoolParams(_key, _defaultValue);
#endif
	}
	#endregion
}
