using UnityEngine;

/// <summary>
/// Single-beam scaler with a fixed pause between sweeps.
/// </summary>
public class KBeamScaler : KEntityScaler
{	
	public KBaseBeamEntity 			kBaseBeamEntity;
	
	// Use this for initialization
	public override void Awake()
	{
		base.Awake();
	}
	// Use this for initialization
	public override void Start() 
	{
		base.Start();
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

			kTime = kWaitTime;
			
			IsWait = true;
			
			t = 0;
		}
		
		// Requires kBaseBeamEntity to be assigned; there is no null check.
		kBaseBeamEntity.SetLength(kLength);
	}
}
