/*
 * Flying label for a score multiplier or a time bonus. Init places it and sets its text. Update
 * moves it from start to end over about 1.33 seconds while pulsing its scale, then notifies
 * GameSingleton and starts ShrinkMultiplier. ShrinkMultiplier shrinks the image and destroys the
 * object.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;

public class Multiplier : MonoBehaviour
{
	public Text textMultiplier;
	public Image imageMultiplier;

	private Transform thisTransform;
	private int multiplier;
	private bool isFromTurntableAddTime;
	private Vector3 startPosition;
	private Vector3 endPosition;
	private float moveTime;

	private void Awake()
	{
		thisTransform = transform;
	}
	
	private void Start()
	{
		// moveTime counts down from 1 at 0.75 per second, which gives a flight of about 1.33
		// seconds.
		moveTime = 1.0f;
    }

	public void Init(Vector3 startPosition, Vector3 endPosition, int multiplier, bool isFromTurntableAddTime = false)
	{
		this.startPosition = startPosition;
		this.endPosition = endPosition;
		// Both ends sit at z -10 during the flight, and ShrinkMultiplier moves the label to z 0 on
		// arrival.
		this.endPosition.z = this.startPosition.z = -10.0f;
		this.multiplier = multiplier;
		this.isFromTurntableAddTime = isFromTurntableAddTime;

		if (textMultiplier!=null){

			if(!isFromTurntableAddTime)
			{
				// For example, 3 shows "3x", zero or less shows "+5", and a wheel bonus of 10
				// shows "+10".
				if (multiplier>0)
				{
					textMultiplier.text = multiplier.ToString()+"x";
				}
				else
				{
					textMultiplier.text = "+5";
				}
			}
			else
			{
				textMultiplier.text = string.Format("+{0}",multiplier);
			}

		}
		thisTransform.position = startPosition;
	}
	
	IEnumerator ShrinkMultiplier()
	{
		endPosition.z = 0.0f;
		thisTransform.position = endPosition;

		float scale = 1.0f;

		while (scale>0)
		{
			// Scale drops by 4 per second, so the image vanishes in about a quarter second and the
			// object is destroyed on the first negative value.
			scale -= Time.deltaTime * 4;

			if (scale < 0) {
				Destroy (gameObject);
			} else {
				imageMultiplier.transform.localScale = new Vector3(scale,scale,scale);
			}

			yield return null;
		}
		textMultiplier.text = string.Empty;
	}
	
	private void Update()
	{
		if (moveTime>0.0f)
		{
			moveTime-=Time.deltaTime*0.75f;

			if (moveTime<0.0f)
			{
				moveTime = 0.0f;

				// A positive multiplier counts as a score multiplier; zero or less, or a wheel time
				// bonus, is reported as extra time.
				if (multiplier>0 && !isFromTurntableAddTime)
					GameSingleton.inst.MultiplierArrived();
				else
					GameSingleton.inst.ExtraTimeArrived();
				
				thisTransform.localScale = Vector3.one;
				StartCoroutine(ShrinkMultiplier());
			}
			else
			{
				// 1 - moveTime runs from 0 to 1 across the flight and drives the eased position.
				thisTransform.position = Vector3.Lerp(startPosition,endPosition,Easings.SineEaseInOut(1.0f-moveTime));
				
				float scale = Easings.SineEaseOut(Easings.Mirror(moveTime*2.0f)) + 1.0f;
				thisTransform.localScale = new Vector3(scale,scale,scale);
			}
		}
	}
}
