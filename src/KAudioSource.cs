/*
 * Plays one clip at a time from a list of KAudio entries on a Unity AudioSource, and switches
 * between them by fading the volume. Public calls such as FadeAudio, FadeStop and Play only set
 * kNextAudio, kAudioFadeState and kIsFadeStop. Update then steps the volume each frame. When a
 * fade-out reaches zero, Update either stops or loads kNextAudio through FadeInClip. The mute flag
 * blocks playback instead of using AudioSource.mute: while it is set, clips are loaded silent and
 * are not started.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class KAudioSource : MonoBehaviour
{
	/// <summary>
	/// Searched in order by clip, name or index; when entries repeat, the first match wins.
	/// </summary>
	public List<KAudio> kAudioSources = new List<KAudio>();
	public bool kAutoPlayFirstClipOnAwake = false;
	public AudioClip kStartAudioClip = null;
	public float kFadeInSpeed = 0.05f;
	public float kFadeOutSpeed = 0.05f;
	
	private bool kInternalMutestate = false;
	protected AudioSource kAudioSource = null;
	protected KAudio kNextAudio = null;
	protected KEnumAudioSourceFadeState kAudioFadeState = KEnumAudioSourceFadeState.None;
	/// <summary>
	/// Set only by FadeStop, and cleared by FadeAudio; it tells Update to stop, rather than fade in
	/// the next clip, once the volume reaches zero.
	/// </summary>
	protected bool kIsFadeStop = false;
	
	public virtual bool kIsEnabled
	{
		get
		{
			return (kAudioSource != null) ? kAudioSource.enabled : false;
		}
	}
	
	public virtual bool kIsPlaying
	{
		get
		{
			return (kAudioSource != null) ? kAudioSource.isPlaying : false;
		}
	}
	
	public virtual bool kMuteState
	{
		get
		{
			return kInternalMutestate;
		}
		set
		{
			kInternalMutestate = value;
		}
	}
	
	protected virtual AudioClip kAudioClip
	{
		get
		{
			return (kAudioSource != null) ? kAudioSource.clip : null;
		}
	}
	
	protected virtual void Awake()
	{
		kAudioSource = GetComponent<AudioSource>();
		// A newly added AudioSource gets playOnAwake turned off, so it stays silent until this
		// class starts it.
		if(kAudioSource == null)
		{
			kAudioSource = gameObject.AddComponent<AudioSource>();
			kAudioSource.playOnAwake = false;
		}
		
		if(kAudioSource != null)
		{
			if(kAutoPlayFirstClipOnAwake)
			{
				// Falls back to the first list entry when no start clip is set; an empty list or
				// an unmatched clip leaves nothing to play.
				kNextAudio = (kStartAudioClip != null) ? GetAudio(kStartAudioClip) : GetAudio(0);
				if(kNextAudio != null) FadeInClip(kNextAudio);
			}
			else
			{
				// The clip is taken from kNextAudio, whether it came from kStartAudioClip or from
				// index 0.
				kNextAudio = (kStartAudioClip != null) ? GetAudio(kStartAudioClip) : GetAudio(0);
				if(kNextAudio != null)
				{
					kAudioSource.clip = kNextAudio.kAudioClip;
					kAudioSource.playOnAwake = kNextAudio.kPlayOnAwake;
					kAudioSource.loop = kNextAudio.kIsLoop;
				}
				// Volume starts at zero so that a later Play ramps it up to the entry's kVolume.
				kAudioSource.volume = 0.0f;
			}
		}
		
		kIsFadeStop = false;
	}
	
	protected virtual void Start()
	{
		
	}
	
	protected virtual void Update()
	{
		// No fading happens without a target entry, because its kVolume is the fade-in ceiling.
		if(kIsEnabled && kNextAudio != null)
		{
			if(kAudioFadeState == KEnumAudioSourceFadeState.FadeOut)
			{
				if(kAudioSource.volume > 0.0f)
				{
					// Linear ramp per second: at kFadeOutSpeed 0.05, a volume of 1 takes 20
					// seconds to reach zero, whatever the frame rate.
					kAudioSource.volume -= kFadeOutSpeed * Time.deltaTime;
				}
				else
				{
					// A FadeStop ends here, while a FadeAudio switch instead loads and fades in
					// the waiting entry.
					if(kIsFadeStop)
					{
						kIsFadeStop = false;
						kAudioSource.volume = 0.0f;
						Stop();
					}
					else
					{
						kAudioSource.volume = 0.0f;
						FadeInClip(kNextAudio);
					}
				}
			}
			else if(kAudioFadeState == KEnumAudioSourceFadeState.FadeIn)
			{
				if(kAudioSource.volume < kNextAudio.kVolume)
				{
					kAudioSource.volume += kFadeInSpeed * Time.deltaTime;
				}
				else
				{
					// Any overshoot is clamped to the entry's volume before the fade ends.
					kAudioSource.volume = kNextAudio.kVolume;
					kAudioFadeState = KEnumAudioSourceFadeState.None;
				}
			}
			else if(kAudioFadeState == KEnumAudioSourceFadeState.Immediate)
			{
				kAudioSource.volume = kNextAudio.kVolume;
				kAudioFadeState = KEnumAudioSourceFadeState.None;
			}
		}
	}
	
	/// <summary>
	/// Starts the loaded clip, and Update jumps straight to kNextAudio's volume on the next frame;
	/// does nothing while muted.
	/// </summary>
	public virtual void PlayImmediate()
	{
		if(kMuteState) return;
		
		if(kAudioSource != null)
		{
			kAudioSource.Play();
		}
	
		kAudioFadeState = KEnumAudioSourceFadeState.Immediate;
	}
	
	/// <summary>
	/// Like PlayImmediate, but Update raises the volume from its current level by kFadeInSpeed per
	/// second.
	/// </summary>
	public virtual void Play()
	{
		if(kMuteState) return;
		
		if(kAudioSource != null)
		{
			kAudioSource.Play();
		}
		
		kAudioFadeState = KEnumAudioSourceFadeState.FadeIn;
	}
	
	public virtual void Stop()
	{		
		if(kAudioSource != null)
		{
			kAudioSource.Stop();
		}
		
		kAudioFadeState = KEnumAudioSourceFadeState.None;
	}
	
	/// <summary>
	/// While muted, the source is stopped at once; otherwise a playing source fades out and Update
	/// stops it. A stopped, unmuted source is left alone.
	/// </summary>
	public virtual void FadeStop()
	{
		if(kMuteState)
		{
			if(kAudioSource != null)
			{
				kAudioSource.Stop();
			}
		
			kAudioFadeState = KEnumAudioSourceFadeState.None;
			return;
		}
		
		if(kIsPlaying)
		{
			kIsFadeStop = true;
			kAudioFadeState = KEnumAudioSourceFadeState.FadeOut;
		}
	}

	/// <summary>
	/// Switches to the entry with this name: it fades the current clip out first if one is playing,
	/// and otherwise fades the new one straight in. While muted, the clip is only loaded silently.
	/// An unknown name leaves kNextAudio null, so Update stops driving any fade.
	/// </summary>
	public virtual void FadeAudio(string name)
	{
		if(String.IsNullOrEmpty(name)) return;
		
		kIsFadeStop = false;
	
		kNextAudio = GetAudio(name);
		if (kNextAudio == null) return;
		
		if(kMuteState)
		{
			MuteInFade(kNextAudio);
		}
		else
		{
			if(kIsPlaying)
			{
				kAudioFadeState = KEnumAudioSourceFadeState.FadeOut;
			}
			else
			{
				FadeInClip(kNextAudio);
			}
		}
	}
	
	public virtual void FadeAudio(AudioClip clip)
	{
		// A request for the clip that is already loaded is ignored, so repeated calls don't
		// restart it.
		if(clip == null || clip == kAudioClip) return;
		
		kIsFadeStop = false;
		
		kNextAudio = GetAudio(clip);
		if (kNextAudio == null) return;
		
		if(kMuteState)
		{
			MuteInFade(kNextAudio);
		}
		else
		{
			if(kIsPlaying)
			{
				kAudioFadeState = KEnumAudioSourceFadeState.FadeOut;
			}
			else
			{
				FadeInClip(kNextAudio);
			}
		}
	}
	
	/// <summary>
	/// Loads the clip and loop flag at zero volume, without playing it or changing the fade state.
	/// </summary>
	private void MuteInFade(KAudio audio)
	{
		if(kAudioSource != null)
		{
			kAudioSource.clip = audio.kAudioClip;
			kAudioSource.loop = audio.kIsLoop;
			kAudioSource.volume = 0.0f;
		}
	}
	
	private void FadeInClip(KAudio audio)
	{
		if(kAudioSource != null)
		{
			kAudioSource.clip = audio.kAudioClip;
			kAudioSource.loop = audio.kIsLoop;
			// Playback restarts from the entry's kStartTime rather than from the beginning.
			kAudioSource.time = audio.kStartTime;
			kAudioSource.volume = 0.0f;
			
			kAudioFadeState = KEnumAudioSourceFadeState.FadeIn;
		
			kAudioSource.Play();
		}
	}
	
	private KAudio GetAudio(AudioClip clip)
	{
		for(int i = 0; i < kAudioSources.Count; i++)
		{
			if(kAudioSources[i].kAudioClip == clip)
			{
				return kAudioSources[i];
			}
		}
		
		return null;
	}
	
	private KAudio GetAudio(string name)
	{
		for(int i = 0; i < kAudioSources.Count; i++)
		{
			if(kAudioSources[i].kName == name)
			{
				return kAudioSources[i];
			}
		}
		
		return null;
	}
	
	private KAudio GetAudio(int index)
	{
		if(index >= 0 && index < kAudioSources.Count)
		{
			return kAudioSources[index];
		}
		
		return null;
	}
}
