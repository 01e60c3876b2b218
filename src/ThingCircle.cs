/*
 * Logo circle with a big backing circle. Start hides the backing circle at scale zero. ScaleUp
 * grows it to full size over half a second with an eased curve, and Wobble briefly swells it up to
 * 1.1 times and back over 0.2 seconds.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ThingCircle : MonoBehaviour
{
	private Vector3 initialThingScale;
	private Vector3 initialCountScale;
	
	public SpriteRenderer spriteRendererBigCircle;

	public SpriteRenderer m_spriteRender;

	void Awake()
	{
		m_spriteRender.sprite = GameTools.GetLogoSprite ();
	}

	void Start () 
	{
		spriteRendererBigCircle.transform.localScale = Vector3.zero;
	}
	
	public void ScaleUp()
	{
		StartCoroutine(ScaleUpEnumerator());
	}
	
	IEnumerator ScaleUpEnumerator()
	{
		float scale = 0f;
		
		while(scale<1f)
		{
			// Grows at 2 per second and is pinned at 1 so the loop ends exactly at full size.
			scale+=Time.deltaTime*2f;
			if (scale>1f) { scale=1f; }
			spriteRendererBigCircle.transform.localScale = Vector3.Lerp(Vector3.zero,Vector3.one,Easings.CubicEaseOut(scale));
			yield return null;
		}
		yield return new WaitForSeconds(0.5f);
	}
	
	public void Wobble()
	{
		StartCoroutine(WobbleEnumerator());
	}
	
	IEnumerator WobbleEnumerator()
	{
		float wobble = 0f;
		while(wobble<2f)
		{
			// Runs from 0 to 2 at 10 per second, and the value is mirrored before easing.
			wobble+=Time.deltaTime*10f;
			if (wobble>2f) { wobble=2f; }
			spriteRendererBigCircle.transform.localScale = Vector3.Lerp(Vector3.one,Vector3.one*1.1f,Easings.CubicEaseOut(Easings.Mirror(wobble)));
			yield return null;
		}
	}
}
