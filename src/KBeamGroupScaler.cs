using UnityEngine;

/// <summary>
/// Group scaler that uses the same kWaitTime pause after every sweep.
/// </summary>
public class KBeamGroupScaler : KEntityScaler
{
	public bool kAutoUpdateBeamInChild = false;
	
	public KBaseBeamEntity[] kBaseBeamEntity;
	
	public override void Awake()
	{
		base.Awake();
		
		if (kAutoUpdateBeamInChild)
		{
			kBaseBeamEntity = GetComponentsInChildren<KBaseBeamEntity>();
		}
	}
	// Use this for initialization
	public override void Start()
	{
		base.Start();
	}
	
	// Update is called once per frame
	public override void Update ()
	{
		// Advances the current phase; it switches between sweep and wait at t >= 1.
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
			
			// Each pause lasts kWaitTime.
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
