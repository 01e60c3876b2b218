using System;
using System.Globalization;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The player's commands: what a person does to the device, one command a line.
/// </summary>
public class Commands
{
	private readonly TextWriter m_output;

	public Commands(TextWriter output)
	{
		m_output = output;
	}

	/// <summary>
	/// Runs one command line; false for quit.
	/// </summary>
	public bool Run(string line)
	{
		string[] words = line.Trim().Split(new[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 0)
		{
			return true;
		}
		switch (words[0])
		{
			case "quit":
				return false;
			case "wait":
				Host.Run(Number(words, 1));
				break;
			case "tap":
				// The touch goes down on the next frame and up on the one after.
				Host.Tap(new Vector2(Number(words, 1), Number(words, 2)));
				Host.Frame();
				Host.Frame();
				break;
			case "press":
				Press(words.Length > 1 ? words[1] : string.Empty);
				break;
			case "rotate":
				Host.SetDeviceOrientation(words.Length > 1 && words[1] == "landscape" ? DeviceOrientation.LandscapeLeft : DeviceOrientation.Portrait);
				break;
			case "screen":
				m_output.WriteLine("--- screen ---");
				foreach (string shown in Host.DescribeScreen())
				{
					m_output.WriteLine(shown);
				}
				m_output.WriteLine("---");
				break;
			default:
				m_output.WriteLine("unknown command: " + words[0] + " (wait S, tap X Y, press NAME, rotate portrait|landscape, screen, quit)");
				break;
		}
		return true;
	}

	/// <summary>
	/// Clicks the active, enabled button of that object name, then runs a frame.
	/// </summary>
	void Press(string name)
	{
		GameObject gameObject = GameObject.Find(name);
		Button button = gameObject == null ? null : gameObject.GetComponent<Button>();
		if (button == null || !button.isActiveAndEnabled)
		{
			m_output.WriteLine("no active button: " + name);
			return;
		}
		button.onClick.Invoke();
		Host.Frame();
	}

	float Number(string[] words, int index)
	{
		float value;
		if (words.Length <= index || !float.TryParse(words[index], NumberStyles.Float, CultureInfo.InvariantCulture, out value))
		{
			m_output.WriteLine("expected a number after " + words[0]);
			return 0f;
		}
		return value;
	}
}
