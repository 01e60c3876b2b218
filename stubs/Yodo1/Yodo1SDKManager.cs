// Stand-in for the ad, billing and analytics SDK's manager: ads always shown, the store never pays, everything printed.
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The SDK's scene object. Ads are shown (answered on a later frame), purchases answer unpaid,
/// banners and analytics are printed. Only a test's own call may make the next ad fail or the
/// next purchase pay.
/// </summary>
public class Yodo1SDKManager : MonoBehaviour
{
	/// <summary>The SDK manager of the running scene, set in Awake.</summary>
	public static Yodo1SDKManager Instance;

	/// <summary>
	/// The store's products by id. The store sent none, so it stays empty unless a test fills it.
	/// </summary>
	public Dictionary<string, Yodo1U3dProductData> Yodo1ProductDataInfo = new Dictionary<string, Yodo1U3dProductData>();

	private bool m_nextAdFails;
	private bool m_nextPayPaid;

	void Awake()
	{
		Instance = this;
	}

	#region [ads]
	/// <summary>A rewarded video is always ready.</summary>
	public bool HasAdVideo()
	{
		return true;
	}

	/// <summary>
	/// Shows a rewarded video and answers on a later frame whether it was watched, with a message.
	/// </summary>
	public void ShowVideoAdvert(Action<bool, string> callback)
	{
		bool success = TakeAdResult();
		Host.Print(success ? "video ad shown" : "video ad failed");
		StartCoroutine(AnswerLater(() =>
		{
			if (callback != null)
			{
				callback(success, success ? "Thanks for watching" : "The video could not be played");
			}
		}));
	}

	/// <summary>
	/// Shows an interstitial ad and answers on a later frame whether it was shown.
	/// </summary>
	public void ShowInterstitialAdvert(Action<bool> callback)
	{
		bool success = TakeAdResult();
		Host.Print(success ? "interstitial ad shown" : "interstitial ad failed");
		StartCoroutine(AnswerLater(() =>
		{
			if (callback != null)
			{
				callback(success);
			}
		}));
	}

	/// <summary>Shows the banner.</summary>
	public void ShowBanner()
	{
		Host.Print("banner shown");
	}

	/// <summary>Hides the banner.</summary>
	public void HideBanner()
	{
		Host.Print("banner hidden");
	}

	/// <summary>
	/// For tests: whether the next ad (video or interstitial) is shown or fails.
	/// </summary>
	public void SetNextAdResult(bool success)
	{
		m_nextAdFails = !success;
	}

	private bool TakeAdResult()
	{
		bool success = !m_nextAdFails;
		m_nextAdFails = false;
		return success;
	}
	#endregion

	#region [analytics]
	/// <summary>Records an analytics event (printed).</summary>
	public void AnalyticsData(string eventId, string value)
	{
		Host.Print("analytics " + eventId + " " + value);
	}
	#endregion

	#region [billing]
	/// <summary>
	/// Buys a product. The store answers unpaid on the next frame, unless a test's call to
	/// <see cref="SetNextPayResult"/> made this answer paid.
	/// </summary>
	public void Pay(string productId, Action<bool> callback)
	{
		bool paid = m_nextPayPaid;
		m_nextPayPaid = false;
		Host.Print("pay " + productId + (paid ? ": paid" : ": unpaid"));
		StartCoroutine(AnswerLater(() =>
		{
			if (callback != null)
			{
				callback(paid);
			}
		}));
	}

	/// <summary>
	/// For tests: whether the next purchase is paid.
	/// </summary>
	public void SetNextPayResult(bool paid)
	{
		m_nextPayPaid = paid;
	}
	#endregion

	private IEnumerator AnswerLater(Action answer)
	{
		yield return null;
		answer();
	}
}
