/*
 * Drives one transform property from three AnimationCurves, one per axis, chosen by
 * kAnimationCurve: local position, world Euler angles or local scale. KUpdate samples all three at
 * a given time while enabled, Reset applies the values at time 0, and AddKey records the
 * property's current value as keys.
 */
using System;
using UnityEngine;

[Serializable()]
public class KSimpleCurve
{
	public KAnimationCurveType kAnimationCurve;
	public KAnimationWarpMode kAnimationType;
	public AnimationCurve kX;
	public AnimationCurve kY;
	public AnimationCurve kZ;
	[HideInInspector]public bool kIsEnabled;
	[HideInInspector]public Transform kTransform;
	
	public void KStart()
	{
		// KUpdate does nothing until this sets kIsEnabled.
		kIsEnabled = true;
	}
	
	public void KUpdate(float time, Transform transform)
	{
		if(kIsEnabled == true)
		{
			Vector3 curve = Get(transform, kAnimationCurve);
			curve.x = kX.Evaluate(time);
			curve.y = kY.Evaluate(time);
			curve.z = kZ.Evaluate(time);
			Set(transform, curve, kAnimationCurve);
		}
	}
	
	public void Reset(Transform transform)
	{
		Vector3 curve = Get(transform, kAnimationCurve);
		curve.x = kX.Evaluate(0.0f);
		curve.y = kY.Evaluate(0.0f);
		curve.z = kZ.Evaluate(0.0f);
		Set(transform, curve, kAnimationCurve);
	}
	
	private Vector3 Get(Transform transform, KAnimationCurveType type)
	{
		if(type == KAnimationCurveType.K_TRANSFORM_CURVE)
		{
			return transform.localPosition;
		}
		else if(type == KAnimationCurveType.K_ROTATION_CURVE)
		{
			return transform.eulerAngles;
		}
		else if(type == KAnimationCurveType.K_SCALE_CURVE)
		{
			return transform.localScale;
		}
		// An unknown type reads as zero, and Set then leaves the transform unchanged.
		return Vector3.zero;
	}
	
	private void Set(Transform transform, Vector3 curve, KAnimationCurveType type)
	{
		if(type == KAnimationCurveType.K_TRANSFORM_CURVE)
		{
			transform.localPosition = curve;
		}
		else if(type == KAnimationCurveType.K_ROTATION_CURVE)
		{
			transform.eulerAngles = curve;
		}
		else if(type == KAnimationCurveType.K_SCALE_CURVE)
		{
			transform.localScale = curve;
		}
	}
	
	public void AddKey(float time, Transform transform)
	{
		// Each axis keys its current value at the same time; for example, local position (1,2,3)
		// at time 0.5 adds 1, 2 and 3 to kX, kY and kZ.
		kX.AddKey(time, Get(transform, kAnimationCurve).x);
		kY.AddKey(time, Get(transform, kAnimationCurve).y);
		kZ.AddKey(time, Get(transform, kAnimationCurve).z);
	}
	
	public void ClearKey()
	{
		// Keys are removed from the last index down so earlier indices stay valid while the curve
		// shrinks.
		for(int i = kX.length - 1 ; i >= 0; --i)
		{
			kX.RemoveKey(i);
		}
	
		for(int i = kY.length - 1 ; i >= 0; --i)
		{
			kY.RemoveKey(i);
		}
	
		for(int i = kZ.length - 1 ; i >= 0; --i)
		{
			kZ.RemoveKey(i);
		}
	}
}
