/*
 * Layered music: each KSMusicLayer names an audio source by id in a KAudioManager on the same
 * GameObject, and KMusicLayers mutes or unmutes those sources to add or remove layers. KStart
 * resolves the sources and fades in the play-on-awake layers. It must run before CrossFade, which
 * needs the manager that KStart caches.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KSMusicLayer
{
	public bool kPlayOnAwake;
	public bool kMuteOnAwake;
	public float kStartTime;
	public float kFadeTime;
	public AnimationCurve kFadeInCurve;
	/// <summary>
	/// A value of -1 means no source, and such layers are skipped.
	/// </summary>
	public int kAudioId = -1;
	/// <summary>
	/// Filled in by KStart and CrossFade from kAudioId, which replaces any value assigned here.
	/// </summary>
	public AudioSource kAudioSource;
}

[Serializable]
public class KMusicLayers
{
	public List<KSMusicLayer> kMusicLayer = new List<KSMusicLayer>();
	
	public void AddLayer(KSMusicLayer layer)
	{
		kMusicLayer.Add(layer);
	}
	
	public void RemoveLayer(KSMusicLayer layer)
	{
		kMusicLayer.Remove(layer);
	}
	
	public void RemoveLayer(int index)
	{
		kMusicLayer.RemoveAt(index);
	}
	
	private void MuteLayer(int index, bool state)
	{
		if(kMusicLayer != null && index >= 0 && index < kMusicLayer.Count)
		{
			kMusicLayer[index].kAudioSource.mute = state;
		}
	}
	
	/// <summary>
	/// Unmutes the base layer and mutes every other layer.
	/// </summary>
	public void InitAdditiveLayers(int baselayer)
	{
		// A base index out of range leaves every layer muted; layers without a source are skipped.
		for(int i = 0; i < kMusicLayer.Count; i++)
		{
			if(kMusicLayer[i].kAudioSource != null)
			{
				if(i != baselayer)
				{
					kMusicLayer[i].kAudioSource.mute = true;
				}
				else
				{
					kMusicLayer[i].kAudioSource.mute = false;
				}
			}
		}
	}
	
	public void ToggleLayers(int index)
	{
		for(int i = 0; i < kMusicLayer.Count; i++)
		{
			if(kMusicLayer[i].kAudioSource != null)
			{
				// Flips the mute of every other layer and makes sure the chosen layer is heard.
				// For example, with index 0 and layers unmuted, muted, unmuted, the result is
				// unmuted, unmuted, muted.
				if(i != index && kMusicLayer[i].kAudioSource.mute == false)
				{
					kMusicLayer[i].kAudioSource.mute = true;
				}
				else
				{
					kMusicLayer[i].kAudioSource.mute = false;
				}
			}
		}
	}
	
	/// <summary>
	/// Sets one layer's mute to state, so true removes that layer from the mix; invalid indexes are
	/// ignored.
	/// </summary>
	public void AdditiveLayers(int index, bool state)
	{
		if(kMusicLayer != null && index >= 0 && index < kMusicLayer.Count)
		{
			if(kMusicLayer[index].kAudioSource != null)
			{
				kMusicLayer[index].kAudioSource.mute = state;
			}
		}
	}
}

public sealed class KSimpleMusicTrack : KMusic
{
	private KAudioManager kAudioManager = null;

	public KMusicLayers kMusicLayers = new KMusicLayers();
	
	public void KStart()
	{
		kAudioManager = GetComponent<KAudioManager>();
		if(kAudioManager)
		{
			int count = kMusicLayers.kMusicLayer.Count;
			for(int i = 0; i < count; i++)
			{
				KSMusicLayer layer = kMusicLayers.kMusicLayer[i];
				if(layer != null && layer.kAudioId != -1)
				{
					layer.kAudioSource = kAudioManager.GetAudioSource(layer.kAudioId);
					
					if(layer.kAudioSource != null && layer.kPlayOnAwake)
					{
						// This fade coroutine never changes mute, so a layer muted on awake still
						// fades in silently and can be unmuted later at its faded volume.
						CrossFadeAudioSource(layer.kAudioSource, layer.kFadeInCurve, layer.kFadeTime, KEnumAudioFadeType.K_IN);
						// The mute flag is set from kMuteOnAwake.
						layer.kAudioSource.mute = layer.kMuteOnAwake;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Does nothing before KStart has found a KAudioManager, or for an index outside the layer
	/// list.
	/// </summary>
	public void CrossFade(int audioindex, KEnumAudioFadeType fadetype)
	{
		if(kAudioManager)
		{
			if(audioindex >= 0 && audioindex < kMusicLayers.kMusicLayer.Count)
			{
				KSMusicLayer layer = kMusicLayers.kMusicLayer[audioindex];
				if(layer != null && layer.kAudioId != -1)
				{
					layer.kAudioSource = kAudioManager.GetAudioSource(layer.kAudioId);
					if(layer.kAudioSource != null)
					{
						CrossFadeAudioSource(layer.kAudioSource, layer.kFadeInCurve, layer.kFadeTime, fadetype);
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Reads the source cached by KStart or CrossFade; returns false when the index is out of range
	/// or no source is cached.
	/// </summary>
	public bool IsPlaying(int audioindex)
	{
		if(audioindex >= 0 && audioindex < kMusicLayers.kMusicLayer.Count)
		{
			KSMusicLayer layer = kMusicLayers.kMusicLayer[audioindex];
			if(layer.kAudioSource)
			{
				return layer.kAudioSource.isPlaying;
			}
		}
		
		return false;
	}
}
