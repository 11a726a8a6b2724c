/*
 * Plays a configured set of audio clips on a GameObject in one of two modes, which must be chosen
 * before Awake: one AudioSource per clip, or one shared AudioSource whose clip is swapped on each
 * play. Awake builds the sources from kAudioList. Every later method checks kSingleAudioSourceOnly
 * to choose between kSingleAudioSource and the kAudioSource array. In per-clip mode, entry i of
 * kAudioList pairs with kAudioSource[i], so lookups by clip, name or index all resolve through the
 * list position. A mute flag blocks new playback and zeroes volumes, and a per-entry paused flag
 * lets Resume restart only what Pause stopped.
 */
using UnityEngine;
using System.Collections.Generic;

// -----------------
// The Generic BAse Class For Audio Manager
// -----------------
[System.Serializable]
public class KAudio
{
	/// <summary>
	/// Settings for one clip; in per-clip mode Awake copies kPlayOnAwake, kIsLoop and kVolume onto
	/// that clip's own AudioSource.
	/// </summary>
	public AudioClip kAudioClip = null;
	public bool kPlayOnAwake = false;
	public bool kIsLoop = false;
	public float kVolume = 1.0f;
	public float kStartTime = 0.0f;	
	/// <summary>
	/// Set by Pause when it stops a playing source and cleared by Resume; while it is true, Play2D
	/// by clip, name or index leaves this entry silent.
	/// </summary>
	public bool kIsPaused = false;	
	/// <summary>
	/// Filled from the clip's name only in the per-clip branch of Awake; name lookups compare
	/// against this field, not against the clip itself.
	/// </summary>
	public string kName;
	public string kUniqueName;
	
	public KAudio() { }
};

// -----------------------
// A Generic Audio Manager
// -----------------------
[AddComponentMenu("Calvarix SDK/Audio/KAudioManager")]
public class KAudioManager : KBaseComponent
{	
	/// <summary>
	/// Key that GetAudioManager matches to pick one manager among several in the scene.
	/// </summary>
	public string kUniqueName = "audiomanager";
	
	// Max Control For Single Audio Source
	public bool kSingleAudioSourceOnly = false;
	/// <summary>
	/// In single-source mode, true plays clips with PlayOneShot so they can overlap on the one
	/// source; false calls Play, which replaces whatever the source was playing.
	/// </summary>
	public bool kSingleAudioWithMultipleClip = false;
	public float kSingleAudioSourceVolume = 0.4f;
	public bool kMuteAllOnAwake = false;
	
	private bool kIsInternalMute = false;
	
	[HideInInspector]
	public List<KAudio> kAudioList = new List<KAudio>();	
	
		
	// The Audio seource been attached to the Gameobject
	private AudioSource[] kAudioSource;
	private AudioSource kSingleAudioSource;
	private bool kIsSingleAudioSourcePaused = false;
	
	/// <summary>
	/// Gets a value indicating whether this instance is mute.
	/// </summary>
	/// <value>
	/// <c>true</c> if this instance is mute; otherwise, <c>false</c>.
	/// </value>
	public bool kIsMute	{
		get { return kIsInternalMute; }
		// Writing the property pushes the new state to every source, while the Play2D overloads
		// read the backing field only to refuse new playback while muted.
		set { 
			kIsInternalMute = value;
			MuteAllSoundSource(kIsInternalMute);
		}
	}
	
	/// <summary>
	/// Scans all loaded KAudioManager components and returns the first whose kUniqueName equals
	/// uniqueid, or null when none match; with duplicate keys, the winner follows the order
	/// FindObjectsOfType returns.
	/// </summary>
	public static KAudioManager GetAudioManager(string uniqueid)
	{		
		KAudioManager[] components = GameObject.FindObjectsOfType(typeof(KAudioManager)) as KAudioManager[];
		
		for(int i = 0; i < components.Length; i++)
		{
			if(components[i].kUniqueName == uniqueid)
			{
				return components[i];
			}
		}
		
		return null;
	}
	
	public override void Awake ()
	{				
		// Initialize 
		kAudioSource = new AudioSource[kAudioList.Count];
		
		// The array is sized to the list even in single-source mode, where it stays all null;
		// per-clip loops index it by list position, so entries added to kAudioList after Awake
		// have no matching slot.
		if(kSingleAudioSourceOnly == true) {
			kSingleAudioSource = gameObject.AddComponent<AudioSource>();
			kSingleAudioSource.playOnAwake = false;
			kIsSingleAudioSourcePaused = false;
			kSingleAudioSource.volume = kSingleAudioSourceVolume;
		} else {
			// Create the Audio Source For Each Audio Clip
			for(int i = 0; i < kAudioList.Count; i++)
			{
				// An entry without a clip leaves a null slot, which the playback, stop and mute
				// loops skip.
				if(kAudioList[i].kAudioClip != null)
				{
					kAudioSource[i] = gameObject.AddComponent<AudioSource>();
					kAudioSource[i].clip = kAudioList[i].kAudioClip;
					kAudioSource[i].playOnAwake = kAudioList[i].kPlayOnAwake;
					if(kAudioList[i].kPlayOnAwake)
						kAudioList[i].kIsPaused = false;
					kAudioList[i].kName = kAudioList[i].kAudioClip.name;
					kAudioSource[i].loop = kAudioList[i].kIsLoop;
					kAudioSource[i].volume = kAudioList[i].kVolume;			
				}
			}
		}
		
		// Runs last so the sources it mutes already exist; assigning the property rather than the
		// field is what applies the volume change.
		kIsMute = kMuteAllOnAwake;
	}
	
	public void Pause()
	{
		// Only sources that are actually playing get marked as paused, so Resume will not start a
		// sound that was idle when Pause was called.
		if(kSingleAudioSourceOnly == true ) {
			// Check If its playing, else it doenst make any sense
			if(kSingleAudioSource && kSingleAudioSource.isPlaying == true ) {
				kIsSingleAudioSourcePaused = true;				
				kSingleAudioSource.Pause();
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if( kAudioList[i] != null && kAudioSource[i] != null)
				{
					// Check is Playing
					if(kAudioSource[i].isPlaying == true) {
						kAudioList[i].kIsPaused = true;
						kAudioSource[i].Pause();
					}
				}
			}
		}
	}
	
	public void Resume()
	{
		if(kSingleAudioSourceOnly == true ) {
			// Depends on the flag that Pause set, so without an earlier Pause this branch does
			// nothing.
			if(kSingleAudioSource && kIsSingleAudioSourcePaused == true ) {
				kSingleAudioSource.Play();
				kIsSingleAudioSourcePaused = false;
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if(kAudioList[i] != null && kAudioSource[i] != null)
				{
					if(kAudioList[i].kIsPaused)
					{
						kAudioSource[i].Play();
						kAudioList[i].kIsPaused = false;
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Returns the clip of the first entry whose kName matches, or null; single-source
	/// Play2D(string) relies on this, and there Awake does not fill kName.
	/// </summary>
	AudioClip Find(string audioname)
	{
		for(int i = 0; i < kAudioList.Count; i++) {
			if(kAudioList[i] != null && kAudioList[i].kName == audioname) {
				return kAudioList[i].kAudioClip;
			}
		}	
		return null;
	}	
	
	/// <summary>
	/// Returns the source paired with the first entry named audioname; the result is null when no
	/// entry matches or when that entry had no clip.
	/// </summary>
	AudioSource FindAudioSource(string audioname)
	{
		for(int i = 0; i < kAudioList.Count; i++) {
			if(kAudioList[i] != null && kAudioList[i].kName == audioname) {
				return kAudioSource[i];
			}
		}	
		return null;
	}
	
	public void Play2D(AudioClip audioclip)
	{			
		if(kIsInternalMute) {
			return;
		}	
		
		if(audioclip == null) {
			return;
		}
		
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.clip = audioclip;
				
				if(kSingleAudioWithMultipleClip == true ) {
					kSingleAudioSource.PlayOneShot(audioclip);
				} else {
					kSingleAudioSource.Play();
				}
			}
		} else {
			// Only the first entry holding this clip is considered; it starts only when it is
			// neither paused nor already playing, so repeated calls do not restart it.
			for(int i = 0; i < kAudioList.Count; i++) {
				if(kAudioList[i] != null 
					&& kAudioSource[i]!= null 
					&& kAudioList[i].kAudioClip == audioclip) {
					if(kAudioList[i].kIsPaused == false && kAudioSource[i].isPlaying == false) {
						kAudioSource[i].Play();
					}
					break;
				}
			}	
		}
	}
	
	/// <summary>
	/// Starts each named source that exists without checking the paused flag or isPlaying, and does
	/// nothing in single-source mode; a call with one string argument binds to Play2D(string)
	/// instead, because C# prefers the non-params form.
	/// </summary>
	public void Play2D(params string[] audios)
	{		
		if(kIsInternalMute) {
			return;
		}
		
		
		if(kSingleAudioSourceOnly == true ) {
			return;
		}
		
		foreach(string audio in audios)
		{
			AudioSource aac = FindAudioSource(audio);
			if(aac) {
				aac.Play();
			}
		}
	}
	
	public void Play2D(string audioname)
	{	
		if(kIsInternalMute) {
			return;
		}
		
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				AudioClip ac = Find(audioname);
				if(ac) {
					kSingleAudioSource.clip = ac;
					kSingleAudioSource.Play();
				}
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++) {
				if(kAudioList[i] != null 
					&& kAudioSource[i]!= null
					&& kAudioList[i].kName == audioname) {
					// Unlike the clip and index overloads, this does not check isPlaying, so a
					// source that is already playing is sent Play again.
					if(kAudioList[i].kIsPaused == false) {
						kAudioSource[i].Play();
					}
					break;
				}
			}	
		}
	}
	
	public void Play2D(int audioindex)
	{		
		if(kIsInternalMute) {
			return;
		}	
		
		// In single-source mode, a valid index sets the clip and plays it; an invalid index
		// plays nothing.
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				if(audioindex >= 0 && audioindex < kAudioList.Count) {
					kSingleAudioSource.clip = kAudioList[audioindex].kAudioClip;
					if(kSingleAudioWithMultipleClip == true ) {
						kSingleAudioSource.PlayOneShot(kAudioList[audioindex].kAudioClip);
					} else {
						kSingleAudioSource.Play();
					}
				}
			}
		} else {
			// The index must fall inside the list; with three entries, for example, index 3 or -1
			// plays nothing.
			if(audioindex >= 0 && audioindex < kAudioList.Count 
			   && kAudioList[audioindex].kIsPaused == false
			   && kAudioSource[audioindex] != null
			   && kAudioSource[audioindex].isPlaying == false)
					kAudioSource[audioindex].Play();
		}
	}
	
	public void Stop(int audioindex)
	{
		// In single-source mode the index is ignored and the shared source stops whatever it
		// plays.
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.Stop();
			}
		} else {
			if(audioindex >= 0 && audioindex < kAudioList.Count && audioindex < kAudioSource.Length && kAudioSource[audioindex] != null)
					kAudioSource[audioindex].Stop();
		}
	}
	
	public void Stop(AudioClip audioclip)
	{
		if(audioclip == null) {
			return;
		}
		
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.Stop();
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++) {
				if(kAudioList[i] != null 
					&& kAudioSource[i]!= null 
					&& kAudioList[i].kAudioClip == audioclip) {
						kAudioSource[i].Stop();
						break;
				}
			}	
		}		
	}
	
	/// <summary>
	/// Adds an empty entry for editor setup; Awake sizes the source array from the list count, so
	/// an entry needs to exist before Awake to get a source.
	/// </summary>
	public void AddClip()
	{
		KAudio item = new KAudio();
		kAudioList.Add(item);
	}
	
	public void RemoveClip(int index)
	{
		kAudioList.RemoveAt(index);
	}	
	
	public void RemoveClip(KAudio audio)
	{
		kAudioList.Remove(audio);
	}
	
	/// <summary>
	/// Stops and destroys each AudioSource component this manager created, then empties kAudioList.
	/// </summary>
	public void RemoveAllWithAudioSource()
	{
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.Stop();
				Destroy(kSingleAudioSource);
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if(kAudioSource[i] != null) {
					kAudioSource[i].Stop();
					Destroy(kAudioSource[i]);
				}
			}
		}
		int c = Mathf.Max(0, kAudioList.Count);
		kAudioList.RemoveRange(0, c);
		kAudioList.Clear();
	}
	
	public void StopAllSoundSource()
	{
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.Stop();	
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if(kAudioSource[i] != null) kAudioSource[i].Stop();
			}
		}
	}
		
	/// <summary>
	/// Muting zeroes the volume instead of stopping, so sources keep playing silently; unmuting
	/// restores each entry's kVolume or kSingleAudioSourceVolume.
	/// </summary>
	public void MuteAllSoundSource(bool state)
	{
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				if(state == true) {
					kSingleAudioSource.volume = 0.0f;
				} else {
					kSingleAudioSource.volume = kSingleAudioSourceVolume;
				}
			}
		} else {
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if(kAudioSource[i] == null) continue;
				if(state == true) {
					kAudioSource[i].volume = 0.0f;
				} else {
					kAudioSource[i].volume = kAudioList[i].kVolume;
				}
			}
		}
	}
	
	public void EnableAllSoundSource(bool state)
	{
		if(kSingleAudioSourceOnly == true ) {
			if(kSingleAudioSource) {
				kSingleAudioSource.enabled = !state;
			}
		} else {		
			for(int i = 0; i < kAudioList.Count; i++)
			{
				if(kAudioSource[i] != null) kAudioSource[i].enabled = !state;
			}
		}
	}
	
	/// <summary>
	/// In single-source mode the three GetAudioSource overloads return the shared source whatever
	/// the argument; in per-clip mode they return the paired slot, which is null for an entry that
	/// had no clip.
	/// </summary>
	public AudioSource GetAudioSource(AudioClip clip)
	{
		if(clip == null) {
			return null;
		}
		
		if(kSingleAudioSourceOnly == true ) {
			return kSingleAudioSource;
		}
		
		for(int i = 0; i < kAudioList.Count; i++) {
			if(kAudioList[i].kAudioClip == clip) {
				return kAudioSource[i];
			}
		}
		return null;
	}
	
	public AudioSource GetAudioSource(int index)
	{
		if(kSingleAudioSourceOnly == true ) {
			return kSingleAudioSource;
		}
		
		if(index >= 0 && index < kAudioList.Count)
			return kAudioSource[index];
		return null;
	}
	
	public AudioSource GetAudioSource(string clipname)
	{
		if(kSingleAudioSourceOnly == true ) {
			return kSingleAudioSource;
		}
		
		for(int i = 0; i < kAudioList.Count; i++) {
			if(kAudioList[i].kName == clipname) {
				return kAudioSource[i];
			}
		}
		return null;
	}
}
