/*
 * Keeps a serialized list of clip names paired with bones and, in Awake, registers each pair as a
 * mixing transform on that clip's state, so the clip drives only that bone, and also its children
 * when recursive. Nothing is registered if no Animation is assigned.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable()]
public class KAnimationMixingSerialize
{
	public string kAnimationName = "Error";
	public Transform kBone;
	public bool kIsRecursive;

	public KAnimationMixingSerialize(string animationname, Transform bone, bool isrecursive)
	{
		kAnimationName = animationname;
		kBone = bone;
		kIsRecursive = isrecursive;
	}

	public override string ToString()
	{
		return kAnimationName;
	}
}

[AddComponentMenu("Calvarix SDK/Animation/KAnimationMixing")]
public class KAnimationMixing : KBaseComponent {
	public Animation kAnimation;
	[HideInInspector]public List<KAnimationMixingSerialize> kMixTransform = new List<KAnimationMixingSerialize>();
	
	private void Awake()
	{
		if(kAnimation != null)
		{
			foreach(var mixingtransform in kMixTransform)
			{
				AddMixTransform(mixingtransform.kAnimationName, mixingtransform.kBone, mixingtransform.kIsRecursive);
			}
		}
	}
	
	public void AddTransform(KAnimationMixingSerialize mixtransform)
	{
		// Only the list changes; the mixing transform is registered on the next Awake.
		kMixTransform.Add(mixtransform);
	}
	
	public void RemoveTransformAt(int index)
	{
		// The live mixing transform is removed before the entry, while the index still refers to
		// it; an index out of range throws.
		RemoveMixTransform(kMixTransform[index].kAnimationName, kMixTransform[index].kBone);
		kMixTransform.RemoveAt(index);
	}
	
	public void RemoveTransform(KAnimationMixingSerialize mixtransform)
	{
		RemoveMixTransform(mixtransform.kAnimationName, mixtransform.kBone);
		kMixTransform.Remove(mixtransform);
	}
	
	private void AddMixTransform(string name, Transform bone, bool resursive)
	{
		if(kAnimation != null)
		{
			kAnimation[name].AddMixingTransform(bone, resursive);
		}
	}
	
	private void RemoveMixTransform(string name, Transform bone)
	{
		if(kAnimation != null)
		{
			kAnimation[name].RemoveMixingTransform(bone);
		}
	}
}
