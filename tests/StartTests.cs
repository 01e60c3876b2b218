using System.IO;
using Xunit;

/// <summary>
/// Jobs 1 and 2: the start and the title screen.
/// </summary>
public class StartTests : PlayerTest
{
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
		Assert.True(TapAsked());
		Assert.Equal("1", Shown("ScoreText"));
	}
}
