using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The in-game clock: shows the seconds left in the Text on its own GameObject.
/// </summary>
public class Countdown : MonoBehaviour
{
	private Text m_text;

	/// <summary>
	/// Shows the seconds left.
	/// </summary>
	public void Set(int _seconds)
	{
		if (m_text == null)
		{
			m_text = GetComponent<Text>();
		}
		m_text.text = _seconds.ToString();
	}
}
