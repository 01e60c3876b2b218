/*
 * Runs one collectable piece through a state machine. New spawns it fading in as APPEAR or
 * POWERAPPEAR, and Update advances it to TOFIND or POWER. The game then calls Touch to hit-test
 * it, and Found, FoundExtraTime, End or NotFound to send it off. FOUND pieces fly away under
 * gravity and NOTFOUND pieces fade out, and both destroy themselves. stateTimer is shared by every
 * timed state, and each transition resets it. Scale, radius and weight are set together at spawn,
 * and Hint later widens both scale and radius.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Thing : MonoBehaviour
{
	public enum ThingState
	{
		DONOTFIND,
		APPEAR,
		TOFIND,
		POWERAPPEAR,
		POWER,
		FOUND,
		NOTFOUND,
		DESTROYED
	}
	
	public float scale;
	public float radius;
	public float weight;
	
	public SpriteRenderer spriteRenderer;

	private Transform thisTransform;
	private GameSingleton gameSingleton;

	public AudioSource audioSource;

	public AudioClip audioFound;
	public AudioClip audioFoundChain;
	public AudioClip audioFoundExtraTime;
	public AudioClip audioHint;
	public AudioClip[] audioAppear;
	private AudioClip audioError;

	/// <summary>
	/// Touch accepts a tap within radius plus 3, neighbours count within twice the radius plus 5,
	/// and radius is 4.1 times the spawn scale. With scale 1 these give 7.1 and 13.2.
	/// </summary>
	private const float touchForgiveness = 3.0f;
	private const float nearbyRange = 5.0f;
	private const float radiusMultipler = 4.1f;

	public ThingState thingState;

	public string thingName;
	public string thingColour;
	
	public List<Thing> nearbyThings;

	public Quaternion initialRotation;

	public bool hint;
	
	/// <summary>
	/// Set by Found, FoundExtraTime or End, then pulled down by gravity each frame.
	/// </summary>
	private Vector3 velocityFound;
	private Vector3 initialScale;
	/// <summary>
	/// Twice the initial scale; the pop-in shrink starts from this size.
	/// </summary>
	private Vector3 effectScale;
	
	private float stateTimer;
	
	private void Awake ()
	{
        gameSingleton = GameSingleton.inst;
        thisTransform = transform;
		// This fetches the renderer on the same object, so spriteRenderer.transform is
		// thisTransform itself.
		spriteRenderer = gameObject.GetComponent<SpriteRenderer>();
		SetInitialScale(1);
	}

	private void Start ()
	{
		nearbyThings = new List<Thing>();
		// The clip assigned to the AudioSource is kept as the error sound before Found and Hint
		// start overwriting audioSource.clip.
		audioError = audioSource.clip;
	}
	
	public void SetInitialScale(float scale)
	{
		initialScale = (Vector3.one * scale);
		effectScale = initialScale * 2f;
		thisTransform.localScale = initialScale;
    }

	/// <summary>
	/// True for every state in which the piece is still on the board, and false once it is FOUND,
	/// NOTFOUND or DESTROYED. Only such pieces are gathered as neighbours.
	/// </summary>
	public bool Avoid()
	{
		return (thingState == ThingState.TOFIND ||
                thingState == ThingState.APPEAR ||
				thingState == ThingState.POWER ||
                thingState == ThingState.POWERAPPEAR ||
                thingState == ThingState.DONOTFIND);
	}
	
	private void Update ()
	{
		if (thingState == ThingState.FOUND)
		{
			thisTransform.position+=velocityFound*Time.deltaTime;
			// Gravity of 200 units per second squared, plus a clockwise spin of 500 degrees per
			// second.
			velocityFound.y-=200f*Time.deltaTime;
            
			thisTransform.Rotate(new Vector3(0f,0f,-Time.deltaTime*500f));
			
			if (thisTransform.position.y<-gameSingleton.boxHeight)
			{
				thingState = ThingState.DESTROYED;
				Destroy(this.gameObject);
			}
		}
		else if (thingState == ThingState.NOTFOUND)
		{
			// The timer falls from 1 at 2 per second, so the piece fades from alpha 0.85 to
			// nothing in half a second.
			stateTimer -= Time.deltaTime*2f;
			float alpha = stateTimer;
			
			if (alpha<0)
			{
				alpha = 0;
				thingState = ThingState.DESTROYED;
				Destroy(this.gameObject);
			}
			else
			{
				spriteRenderer.color = new Color(1f,1f,1f,alpha*0.85f);
			}
		}
		else if (thingState == ThingState.APPEAR || thingState == ThingState.POWERAPPEAR)
		{
			// The timer starts at 1 and falls by 4 per second, so alpha rises from 0 to 0.85 over
			// 0.25 seconds. At 0 the piece becomes TOFIND, or POWER if it was spawned as a power
			// piece.
			stateTimer -= Time.deltaTime*4f;
			float alpha = 1f - stateTimer;
			if (alpha>1f) {	alpha = 1f;}
            // This writes the same transform that ScaleEffect writes. Unity resumes coroutines
            // after Update, so the coroutine's value shows while it runs.
            spriteRenderer.transform.localScale = new Vector3(scale, scale, scale);
            
			spriteRenderer.color = new Color(1f,1f,1f,alpha*0.85f);
			
			if(stateTimer<=0) {
				if(thingState == ThingState.APPEAR)
				{
					thingState = ThingState.TOFIND;
				}
				else{
					thingState = ThingState.POWER;
				}
			}
		}
		else if (thingState == ThingState.TOFIND)
		{
			// Hint rotational jiggling
			if (hint) 
			{
				// The timer wraps into [0,2) at 4 per second, a half-second cycle. The swing is
				// applied on top of initialRotation, so it stays centred on the spawn angle, or on
				// upright after Straighten.
				stateTimer += Time.deltaTime*4f;
				if (stateTimer>2) { stateTimer -= 2f; }
				thisTransform.localRotation = initialRotation*Quaternion.Euler(0f,0f,Easings.CubicEaseInOut(Easings.Mirror(stateTimer))*15f);
			}
		}
	}

	public static Thing New(Thing thingPrefab, Vector3 position, Transform parent, float newThingAngle, float scale, float scaleVariance, bool silent, bool power)
	{
        // Align new things to the grid a little
        var alignedRotation = Quaternion.Euler(new Vector3(0, 0, newThingAngle));

		var thing = Instantiate(thingPrefab,position,alignedRotation);
		
		thing.transform.SetParent(parent);
		
		if (power) {
			thing.thingState = ThingState.POWERAPPEAR;
		} else {
            thing.thingState = ThingState.APPEAR;
		}

		thing.stateTimer = 1f;
        // scaleVariance is the full width of the spread, so scale 1 with variance 0.2 gives a
        // value between 0.9 and 1.1.
        thing.scale = scale + Random.Range(-scaleVariance * 0.5f, scaleVariance * 0.5f);
        thing.SetInitialScale(thing.scale);
        
		thing.radius = thing.scale*radiusMultipler;
		thing.initialRotation = alignedRotation;

		thing.weight = 1.0f;
		thing.hint = false;

        // Power thing
        string[] thingToCreate;

		if (!power)
			thingToCreate = GameSingleton.inst.GetRandomThingToCreate();
		else
		{
			// Power pieces always take the name extratime with no colour, and SetSprite maps that
			// name to the power sprite.
			thingToCreate = new string[2];
			thingToCreate[0] = "extratime";
			thingToCreate[1] = string.Empty;
		}
		thing.thingName = thingToCreate[0];
		thing.thingColour = thingToCreate[1];

		// The GameObject name is the thing name alone or "name-colour", and that same string is
		// passed as the sprite key.
		if (thing.thingColour == string.Empty)
		{
			thing.name = thing.thingName;
		}
		else
		{
			thing.name = thing.thingName + "-" + thing.thingColour;
		}

		thing.SetSprite(thing.name, silent);
		
		// Weight is radius cubed: scale 1 gives radius 4.1 and a weight of about 68.9.
		thing.weight*=Mathf.Pow(thing.radius,3f);
		
		// SetSprite already ran the first step of ScaleEffect synchronously. Zeroing the scale
		// here keeps the piece invisible for this frame until the coroutine resumes and takes
		// over.
		thing.transform.localScale = Vector3.zero;
        
        return thing;
	}
	
	public void SetSprite(string spriteName, bool silent = false)
	{

		if (!silent)
		{
            // Integer Random.Range excludes its upper bound, so every index is valid, but
            // audioAppear needs at least one clip.
            audioSource.PlayOneShot(audioAppear[Random.Range(0,audioAppear.Length)]);
		}

        if(spriteName == "extratime")
            spriteRenderer.sprite = GameSingleton.inst.GetPowerSprite();
        else
            spriteRenderer.sprite = GameSingleton.inst.GetSprite(spriteName);

		spriteRenderer.color = Color.white;
		
		StartCoroutine(ScaleEffect());
	}
	
	public void Bounce(int bounceAmount = 1)
	{
		StartCoroutine(BounceEffect(bounceAmount));
	}
	
	IEnumerator BounceEffect(int bounceAmount)
	{
		// bounceAmount 2 gives a peak of 1.2 times the initial scale. The timer runs from 2 to 0
		// at 8 per second, a quarter second, and Lerp clamps its factor to between 0 and 1.
		float bounceScale = 1.1f + 0.05f*bounceAmount;
		
		float timer = 2f;
		
		while (timer > 0)
		{
			timer -= Time.deltaTime*8;
			if (timer < 0) { timer = 0;}
			
			thisTransform.localScale = Vector3.Lerp(initialScale,initialScale*bounceScale,Easings.SineEaseInOut(timer));
			
			yield return null;
		}
	}
	
	IEnumerator ScaleEffect()
	{
		// The scale starts at effectScale and settles at initialScale over a quarter second.
		float timer = 1f;
		
		while (timer > 0)
		{
			timer -= Time.deltaTime*4;
			if (timer < 0) { timer = 0;}
			
			thisTransform.localScale = Vector3.Lerp(initialScale,effectScale,Easings.CubicEaseIn(timer));
			
			yield return null;
		}
	}
	
	public void Error()
	{
		audioSource.PlayOneShot(audioError);
	}
	
	public void UpdateNearbyThings(bool newThing = false)
	{
		// Does nothing before the game's list exists, or once this component has been destroyed,
		// which Unity's overloaded == reports as null.
		if (GameSingleton.inst.listThings == null)
		{
			return;
		}
		if (this == null)
		{
			return;
		}
		
		// nearbyThings is created in Start, so this method needs Start to have run.
		nearbyThings.Clear();
		
		// The current target piece always heads the list, whether or not it is in range.
		nearbyThings.Add(GameSingleton.inst.thingToFindObject);
		
		Vector3 thisPosition = thisTransform.position;
		float distance;
		
		foreach (Thing thing in GameSingleton.inst.listThings)
		{
			distance = Vector3.Distance(thisPosition,thing.thisTransform.position);
			
			// Only this piece's own radius is used, so radius 4.1 reaches 13.2 units. Pieces that
			// are found or fading are skipped through Avoid.
			if (distance<radius*2f+nearbyRange && this!=thing && thing.Avoid())
			{
				nearbyThings.Add(thing);
			}
		}
		// A new piece also makes each neighbour, the target included, rebuild its own list once.
		// Those calls pass false, so the update spreads no further.
		if(newThing){
			foreach (Thing item in nearbyThings){
				item.UpdateNearbyThings();
			}
		}
	}
	
	public bool Touch(Vector3 touchPosition)
	{
		// Only settled pieces can be hit. A TOFIND piece must also carry the name being searched
		// for, while a POWER piece matches any search.
		if (thingState!=ThingState.TOFIND && thingState != ThingState.POWER)
		{
			return false;
		}
		if (thingName!=gameSingleton.thingToFindName && thingState != ThingState.POWER)
		{
			return false;
		}

        float distance = Vector3.Distance(thisTransform.position, touchPosition);

		if (distance<radius+touchForgiveness)
		{
			return true;
		}
		
		return false;
	}
	
	public void Found(int chain, float pitch)
	{
		// Chain 2 plays the extra-time sound at normal pitch, chain 1 plays the chain sound, and
		// any other value plays the plain sound at the caller's pitch.
		if (chain == 2)
		{
			pitch = 1.0f;
			audioSource.clip = audioFoundExtraTime;
		}
		else if (chain == 1)
		{
			audioSource.clip = audioFoundChain;
        }
        else
        {
            audioSource.clip = audioFound;
        }
		
		audioSource.pitch = pitch;
		audioSource.Play ();
		
		// Sideways speed scales with position. For example, x at half of boxWidth flies out at 25
		// in that direction, with an upward speed of 60.
		velocityFound = new Vector3(50f*thisTransform.position.x/gameSingleton.boxWidth,60f,-5f);
		
		thingState = ThingState.FOUND;
		stateTimer = 1f;
	}

    public void FoundExtraTime()
    {
        audioSource.PlayOneShot(audioFoundExtraTime);

        // Flies straight up, made invisible by the cleared colour.
        velocityFound = new Vector3(0f, 80f, -10f);

        spriteRenderer.color = Color.clear;

        thingState = ThingState.FOUND;
        stateTimer = 1f;
    }
	
	public void Hint()
	{
        audioSource.clip = audioHint;
		audioSource.pitch = 1f;
        audioSource.Play();
		
		// Scale and radius grow together, so the larger sprite stays tappable across its full
		// size. The growth compounds if Hint is called again.
		thisTransform.localScale*=1.5f;
		radius*=1.5f;
		hint = true;
	}
	
	public void NotFound()
	{
		thingState = ThingState.NOTFOUND;
		stateTimer = 1f;
	}
	
	public void End()
	{
		// Same fly-off as Found, but with a lower lift of 40 and no sound.
		velocityFound = new Vector3(50f*thisTransform.position.x/gameSingleton.boxWidth,40f,-5f);
		
		thingState = ThingState.FOUND;
		stateTimer = 1f;
	}

	public void Straighten(){
		StartCoroutine (StraightenEnumerator());
	}
	IEnumerator StraightenEnumerator(){
		// Resetting initialRotation first keeps any later hint jiggle centred on upright.
		initialRotation = Quaternion.identity;
		yield return new WaitForSeconds (Random.Range (0f, 0.5f));
        
		// Plays a sound with a one-in-four chance.
		if (Random.Range (0, 4) == 0) {
			audioSource.PlayOneShot (audioAppear [Random.Range (0, audioAppear.Length)]);
		}

		// Twenty frames of 25% steps leave about 0.3% of the starting angle (0.75^20 ≈ 0.003).
		for (int t = 0; t < 20; t++) {
			thisTransform.localRotation =  Quaternion.Lerp (thisTransform.localRotation, Quaternion.identity, 0.25f);
			yield return null;
		}
	}
}
