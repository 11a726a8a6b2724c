using UnityEngine;

/// <summary>
/// Audio item of a track: plays the AudioSource on its object from KStart to KEnd.
/// </summary>
public class KCutSceneMovieAudio : KICutSceneMovieItem
{
	AudioSource kAudioSource;

	public override void KSetup()
	{
		base.KSetup();

		kAudioSource = GetComponent<AudioSource>();
	}

	public override void KStart()
	{
		base.KStart();

		if(kAudioSource != null)
			kAudioSource.Play();
	}

	public override void KEnd()
	{
		base.KEnd();

		if(kAudioSource != null)
			kAudioSource.Stop();
	}
}
