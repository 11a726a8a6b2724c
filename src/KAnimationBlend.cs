/*
 * Serializable data for a blend table stored as a ScriptableObject asset: each row names a source
 * animation and lists target animations with a fade time (default 0.1) and a blend value (default
 * 1).
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class KAnimationBlendSerialize
{
	public string kTargetAnimationName;
	public float kFade = 0.1f;
	public float kBlend = 1.0f;

	public KAnimationBlendSerialize()
	{
		kFade = 0.1f;
		kBlend = 1.0f;
	}
}

[Serializable()]
public class KAnimationBlendArray
{
	public string kSourceAnimationName;
	public List<KAnimationBlendSerialize> kBlendFade = new List<KAnimationBlendSerialize>();
	
	public KAnimationBlendSerialize this[int index] 
	{
		get { return kBlendFade[index]; }		
		set { kBlendFade[index] = value; }
	}
}

public class KAnimationBlendLookUpTable : ScriptableObject
{	
	public List<KAnimationBlendArray> kBlendLookUpTable = new List<KAnimationBlendArray>();
}
