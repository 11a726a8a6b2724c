using UnityEngine;

/// <summary>
/// Single-beam version of the alternating-wait scaler.
/// </summary>
public class KAdvancedBeamScaler : KEntityScaler 
{
	private int kWaitTimeCounter = 0;
	
	private float[] kWaitTimes = new float[2];
	
	public float kStartWaitTime = 0;
	public float kEndWaitTime = 0;
	
	public KBaseBeamEntity 			kBaseBeamEntity;
	
	public override void Awake()
	{
		base.Awake();
	}
	// Use this for initialization
	public override void Start() 
	{
		base.Start();
		
		kWaitTimes[0] = kStartWaitTime;
		kWaitTimes[1] = kEndWaitTime;
		
		// First pause uses kEndWaitTime.
		kWaitTimeCounter = 1;
	}

	// Update is called once per frame
	public override void Update()
	{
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
		
		// There is no null check here, unlike the group scalers, so the beam must be assigned.
		kBaseBeamEntity.SetLength(kLength);
	}
}
