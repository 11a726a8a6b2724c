using UnityEngine;

public class KSimpleAnimation : KBaseComponent 
{
	private Transform kTransform;
	public KSimpleCurve kTransformXYZ = new KSimpleCurve();
	public KSimpleCurve kRotationXYZ = new KSimpleCurve();
	public KSimpleCurve kScaleXYZ = new KSimpleCurve();
	
	/// <summary>
	/// Only the position curve is reset to its time-zero values. The rotation and scale curves are
	/// not reset here.
	/// </summary>
	void Start()
	{
		kTransform = transform;
		kTransformXYZ.Reset(kTransform);
	}
	
	void Update()
	{
		// Each curve is sampled at the frame's smoothed delta time, not at an accumulated clip
		// time, so the value depends on the frame rate rather than advancing along the curve.
		float time = Time.smoothDeltaTime;
		if(kTransformXYZ.kIsEnabled == true)
		{
			kTransformXYZ.KUpdate(time, kTransform);
		}
	
		if(kRotationXYZ.kIsEnabled == true)
		{
			kRotationXYZ.KUpdate(time, kTransform);
		}
	
		if(kScaleXYZ.kIsEnabled == true)
		{
			kScaleXYZ.KUpdate(time, kTransform);
		}
	}
}
