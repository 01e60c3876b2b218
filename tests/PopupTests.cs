/*
 * Drives the popup controller through the player harness. Each test starts the game, moves
 * simulated time forward with scripted Play commands, and reads shown text and font sizes back
 * from the scene. The first test reaches the popup through a failed revive video. The other two
 * call SetTips directly on the controller taken from the UI manager, so they check the popup's own
 * close timing and button wiring apart from the screens that use it.
 */
using System.Linq;
using UISystem;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

/// <summary>
/// The popups. Text tips close after 3 s, button tips run their callbacks and close,
/// Chinese takes the smaller fonts.
/// </summary>
public class PopupTests : PlayerTest
{
	[Fact]
	public void AFailedReviveVideoTipsInChineseFontsAndClosesAfterThreeSeconds()
	{
		// Set before Start, so the whole run uses this language. Its sizes (19, then 20 and 15)
		// differ from the ones the button-tip test asserts (26 and 22).
		I2.Loc.LocalizationManager.CurrentLanguageCode = "zh-CN";
		Online("Platform_VideoAdMasterSwitch", "true");
		Online("DebugModelSwitch", "true");
		Start();
		// The debug switch makes the round ten seconds long, so after the 14-second wait it has
		// ended and the revive screen is up.
		Play("wait 1", "press BeginButton", "wait 14");
		Assert.Equal(19, FontOf(UIManager.Instance.GetController<ReviveViewController>(), "VideoTips"));
		// Forces the next ad to fail, so the revive button yields the error tip instead of a
		// revive.
		Yodo1SDKManager.Instance.SetNextAdResult(false);
		Play("press ReviveButton", "wait 0.05");
		Assert.Equal("The video could not be played", Shown("TipsText"));
		PopupController popup = UIManager.Instance.GetController<PopupController>();
		Assert.Equal(new[] { 20, 15, 15 }, new[] { FontOf(popup, "ButtonTipsText"), FontOf(popup, "LeftButtonText"), FontOf(popup, "RightButtonText") });
		// 0.05 + 2.7 = 2.75 s after the tip is still under the 3 s close; the further 0.4 s makes
		// 3.15 s, past it.
		Play("wait 2.7");
		Assert.NotNull(Shown("TipsText"));
		Play("wait 0.4");
		Assert.Null(Shown("TipsText"));
	}

	[Fact]
	public void ANewerTipCancelsTheOlderCloseAndAnEmptyTipStays()
	{
		Start();
		Play("wait 0.5");
		// The close rules through SetTips itself, as the roulette and the revive screen call it.
		PopupController popup = UIManager.Instance.GetController<PopupController>();
		popup.SetTips(PopupStyle.TextTips, "older");
		Play("wait 2");
		popup.SetTips(PopupStyle.TextTips, "newer");
		// At 3.5 s the older tip's close was already due, yet the newer text still shows, so the
		// newer call cancelled the older close.
		Play("wait 1.5");
		Assert.Equal("newer", Shown("TipsText"));
		Play("wait 1.6");
		// 1.5 + 1.6 = 3.1 s after the newer tip, just past its own 3 s close.
		Assert.False(popup.gameObject.activeSelf);
		popup.SetTips(PopupStyle.TextTips, "older");
		Play("wait 1");
		// The older tip's close would fall due two seconds after this call, yet five seconds later
		// the popup is still active.
		popup.SetTips(PopupStyle.TextTips, string.Empty);
		Play("wait 5");
		Assert.True(popup.gameObject.activeSelf);
	}

	[Fact]
	public void AButtonTipRunsOnlyItsOwnCallbackAndCloses()
	{
		Start();
		Play("wait 0.5");
		PopupController popup = UIManager.Instance.GetController<PopupController>();
		int left = 0, right = 0, oldRight = 0;
		// The order is text, single-button flag, right label and callback, then left label and
		// callback, as the asserted button texts show. oldRight belongs to this tip only; it stays
		// 0 after the later right press, which shows the second call replaced the callback instead
		// of adding one.
		popup.SetTips(PopupStyle.ButtonTips, "Two?", false, "Buy", () => oldRight++, "Cancel", () => left++);
		UIManager.Instance.Show(popup);
		Assert.Equal(new[] { "Two?", "Cancel", "Buy" }, new[] { Shown("ButtonTipsText"), Shown("LeftButtonText"), Shown("RightButtonText") });
		Assert.Equal(new[] { 26, 22, 22 }, new[] { FontOf(popup, "ButtonTipsText"), FontOf(popup, "LeftButtonText"), FontOf(popup, "RightButtonText") });
		Assert.Contains("sound click", Play("press LeftButton"));
		Assert.Equal(new[] { 1, 0 }, new[] { left, oldRight });
		Assert.False(popup.gameObject.activeSelf);

		popup.SetTips(PopupStyle.ButtonTips, "One", true, "Ok", () => right++);
		UIManager.Instance.Show(popup);
		Assert.Null(Shown("LeftButtonText"));
		// With the single-button flag set, the left text is gone and the right button sits at the
		// horizontal centre.
		Assert.Equal(0f, GameObject.Find("RightButton").transform.localPosition.x);
		Play("press RightButton");
		Assert.Equal(new[] { 1, 1, 0 }, new[] { left, right, oldRight });
		Assert.False(popup.gameObject.activeSelf);
	}

	static int FontOf(Component panel, string name)
	{
		// The true argument includes inactive children. First throws if no Text has that name,
		// which fails the test.
		return panel.GetComponentsInChildren<Text>(true).First(t => t.gameObject.name == name).fontSize;
	}
}
