using UnityEngine;

public class KSimpleAnimation : KBaseComponent 
{
	private Transform kTransform;
	private float kTime = 0f;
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
		// Each curve is sampled at the accumulated clip time, so the value advances along the curve.
		kTime += Time.deltaTime;
		float time = kTime;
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
