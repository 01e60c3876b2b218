/*
 * Shows a score on a TextMesh, then deactivates its own object one second later.
 */
using UnityEngine;
using System.Collections;

public class PopScore : MonoBehaviour
{
	public TextMesh textMesh;
	
	public void ShowScore(int score)
	{
		StartCoroutine(ShowScoreEnumerator(score));
	}

	IEnumerator ShowScoreEnumerator(int score)
	{
		textMesh.text = score.ToString();
		
		yield return new WaitForSeconds(1.0f);
		
		gameObject.SetActive(false);
	}
}
