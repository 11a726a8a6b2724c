/*
 * Drives one length for a group of beams: the length is lerped from kMinimumLength to
 * kMaximumLength as t runs from 0 to 1, then a pause follows, and every frame the current length
 * goes to each non-null beam in the array. Pauses alternate between kEndWaitTime and
 * kStartWaitTime, and with kIsLoop the two lengths swap after each run, so the beams grow and
 * shrink in turn.
 */
using UnityEngine;

public class KAdvancedBeamGroupScaler : KEntityScaler
{
	public bool kAutoUpdateBeamInChild = false;
	
	public KBaseBeamEntity[] kBaseBeamEntity;
	
	private int kWaitTimeCounter = 0;
	
	private float[] kWaitTimes = new float[2];
	
	public float kStartWaitTime = 0;
	public float kEndWaitTime = 0;
	
	public override void Awake()
	{
		base.Awake();
		
		if (kAutoUpdateBeamInChild)
		{
			// GetComponentsInChildren also returns beams on this object itself, and the result
			// replaces any array set in the inspector.
			kBaseBeamEntity = GetComponentsInChildren<KBaseBeamEntity>();
		}
	}
	// Use this for initialization
	public override void Start()
	{
		base.Start();
		
		kWaitTimes[0] = kStartWaitTime;
		kWaitTimes[1] = kEndWaitTime;
		
		// Starting at 1 makes the first pause kEndWaitTime; the counter then wraps to 0, so when
		// looping, the pause after growing is kEndWaitTime and the pause after shrinking is
		// kStartWaitTime.
		kWaitTimeCounter = 1;
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// t counts in fractions of kTime, which is a wait time while pausing and kDuration while
		// scaling; a zero pause makes t infinite on the next frame, so that pause lasts one frame.
		t += Time.deltaTime / kTime;
		
		if (IsWait)
		{
			if (t >= 1.0f)
			{
				kTime = kDuration;
				t = 0;
			
				IsWait = false;
			}
		}
		else if (t >= 0f && t < 1f)
		{	
			// Scale the beam
			kLength = Mathf.Lerp(kMinimumLength, kMaximumLength,t);	
		}
		else if (t >= 1f)
		{
			// Snaps to the exact end value, since t usually overshoots 1 on the last scaling
			// frame.
			kLength = kMaximumLength;
			
			// Do we loop? If yes then we swap the min and max
			if (kIsLoop)
			{
				// Swap it
				float temp = kMinimumLength;
				kMinimumLength = kMaximumLength;
				kMaximumLength = temp;
			}
			
			kWaitTime = kWaitTimes[kWaitTimeCounter];
			kWaitTimeCounter ++;
			
			if (kWaitTimeCounter > 1)
			{	
				kWaitTimeCounter = 0;
			}
			
			kTime = kWaitTime;
			
			IsWait = true;
			
			t = 0;
		}
		
		for (int counter = 0; counter < kBaseBeamEntity.Length; counter++)
		{
			if (kBaseBeamEntity[counter] != null)
			{
				kBaseBeamEntity[counter].SetLength(kLength);
			}
		}
	}
}
