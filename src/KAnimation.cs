/*
 * Stores per-clip AnimationState settings as serializable entries and, in Awake, copies them onto
 * the matching states of an Animation, taken from the same object when none is assigned. The
 * remaining methods pass calls by clip name straight to that Animation. By default the component
 * destroys itself at the end of Awake and leaves only the applied state settings behind, so its
 * methods are usable only when kDestroyOnAwake is false.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable()]
public class KAnimationSerialize
{
	public string name;
	public bool enabled;
	public int layer;
	public float time;
	public float speed;
	public WrapMode wrapMode;
	public float weight;
    public AnimationBlendMode blendMode;
	
	/// <summary>
	/// New entries start disabled on layer 0, at time 0, with speed 1, weight 0 and looping.
	/// </summary>
	public KAnimationSerialize(string statename)
	{
		name = statename;
		enabled = false;
		layer = 0;
		speed = 1.0f;
		wrapMode = WrapMode.Loop;
		weight = 0.0f;
		time =0.0f;
        blendMode = AnimationBlendMode.Blend;
	}
};


[AddComponentMenu("Calvarix SDK/Animation/KAnimation")]
public class KAnimation : KBaseComponent{	
	public Animation kAnimation;
	[HideInInspector][SerializeField]private List<KAnimationSerialize> kAnimationList = new List<KAnimationSerialize>();
	public bool kDestroyOnAwake = true;

	public virtual void Awake()
	{
		if(kAnimation == null)
		{
			kAnimation = GetComponent<Animation>();
		}
		
		if(kAnimation)
		{
			foreach(var animation_serialize in kAnimationList)
			{
				var info = animation_serialize;
				var name = info.name;
				// Entries naming a clip the Animation lacks are skipped, since a missing state
				// tests false.
				if(kAnimation[name])
				{	
					kAnimation[name].time = info.time;
					kAnimation[name].blendMode = info.blendMode;
					kAnimation[name].enabled = info.enabled;
					kAnimation[name].layer = info.layer;
					kAnimation[name].speed = info.speed;
					kAnimation[name].wrapMode = info.wrapMode;
					kAnimation[name].weight = info.weight;
					kAnimation.Stop(name);
				}
			}
			
			// Stopping everything here means no clip is playing when Awake returns.
			kAnimation.Stop();
		}
		
		if(kDestroyOnAwake == true)
		{
			// Destroy is deferred to the end of the frame, so this component still exists for the
			// rest of the current frame.
			Destroy(GetComponent<KAnimation>());
		}
    }
	
	public virtual void Start()
	{
	}

	public virtual void Init()
	{
	}
	
	public void SetSpeed(string name, float speed)
	{
		// A negative speed first moves the clip to its end so reverse playback has a span to run
		// back through; for example, a 2-second clip starts at time 2.
		if (speed < 0.0f)
		{
			kAnimation[name].time = kAnimation[name].length;
		}
		kAnimation[name].speed = speed;
	}
	
	public float GetSpeed(string name)
	{
		return kAnimation[name].speed;
	}
	
	public void AddEvent(string name, string functionname, int frame)
	{
		AnimationEvent evt = new AnimationEvent();
		evt.messageOptions = SendMessageOptions.RequireReceiver;
		// Frames convert to seconds at a fixed 30 per second, whatever the clip's own frame rate:
		// frame 45 becomes 1.5 seconds. RequireReceiver makes Unity report an error if no
		// component handles the function.
		evt.time = (float)frame / 30.0f;
		evt.functionName = functionname;
		kAnimation.GetClip(name).AddEvent(evt);
	}
	
	public void AddEvent(string name, string functionname, int frame, int parameter)
	{
		AnimationEvent evt = new AnimationEvent();
		evt.messageOptions = SendMessageOptions.RequireReceiver;
		evt.time = (float)frame / 30.0f;
		evt.functionName = functionname;
		evt.intParameter = parameter;
		kAnimation.GetClip(name).AddEvent(evt);
	}
	
	public AnimationState GetState(string name)
	{
		return kAnimation[name];
	}
	
	public bool IsPlaying(string name)
	{
		return kAnimation.IsPlaying(name);
	}
	
	public void Play()
	{
		kAnimation.Play();
	}
		
	public void Play(string name)
	{	
		kAnimation.Play(name);
	}
		
	public void CrossFade(string name)
	{
		kAnimation.CrossFade(name);
	}
	
	public void CrossFade(string name, float fadelength)
	{
		kAnimation.CrossFade(name, fadelength);
	}
	
	public void CrossFade(string name, float fadelength, PlayMode mode)
	{
		kAnimation.CrossFade(name, fadelength, mode);
	}
	
	public void CrossFadeQueued(string name)
	{
		kAnimation.CrossFadeQueued(name);
	}
	
	public void CrossFadeQueued(string name, float fadelength)
	{
		kAnimation.CrossFadeQueued(name, fadelength);
	}
	
	public void CrossFadeQueued(string name, float fadelength, QueueMode queue)
	{
		kAnimation.CrossFadeQueued(name, fadelength, queue);
	}
	
	public void CrossFadeQueued(string name, float fadelength, QueueMode queue, PlayMode mode)
	{
		kAnimation.CrossFadeQueued(name, fadelength, queue, mode);
	}
		
	public void SetTime(string name, float time)
	{
		kAnimation[name].time = time;
	}
	
	public float GetTime(string name)
	{
		return kAnimation[name].time;
	}
	
	public float GetLength(string name)
	{
		return kAnimation[name].length;
	}
	
	public void Stop()
	{
		kAnimation.Stop();
	}
	
	public void Stop(string name)
	{
		kAnimation.Stop(name);
	}
	
	public void Stop(int layer)
	{
		// Layers come from the stored entries, not the live states, so a clip whose layer was
		// changed at runtime, or that has no entry, is not stopped.
		for(int i = 0; i < kAnimationList.Count; ++i)
		{
			var animation_serialize = kAnimationList[i];
			if (animation_serialize.layer ==layer){
				kAnimation.Stop(animation_serialize.name);
			}
		}
	}
	
	public void SyncLayer(int layer)
	{
		kAnimation.SyncLayer(layer);
	}
	
	public Animation GetAnimation()
	{
		return kAnimation;
	}
	
	public List<KAnimationSerialize> GetAnimationList()
	{
		return kAnimationList;
	}
	
	public void Add(string animationname)
	{
		// Changes to the list reach the Animation only when Awake applies it.
		kAnimationList.Add(new KAnimationSerialize(animationname));
	}
	
	public void Remove(int index)
	{
		kAnimationList.RemoveAt(index);
	}
	
	public void Remove(KAnimationSerialize animationserialize)
	{
		kAnimationList.Remove(animationserialize);
	}
}
