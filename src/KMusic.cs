/*
 * Runs coroutine-based volume fades on one or two Unity AudioSources, either linear or shaped by
 * an AnimationCurve. Each public method starts a coroutine on this component, so a fade runs only
 * while this behaviour stays active, and several fades can run at once on the same source. Each
 * loop advances a progress value by step * Time.smoothDeltaTime, where step is 1 / fadetime, and
 * ends once progress passes 1.
 */
using System.Collections;
using UnityEngine;

public class KMusic : KBaseComponent
{
	public void FadeAudioSource(AudioSource audiosource, float fadetime, KEnumAudioFadeType fadetype)
	{
		StartCoroutine(KFadeAudioSource(audiosource, fadetime, fadetype));
	}
	
	public void CrossFadeAudioSource(AudioSource audiosourceA, AudioSource audiosourceB, float fadetime, KEnumAudioFadeType fadetype)
	{
		StartCoroutine(KCrossFadeAudioSource(audiosourceA, audiosourceB, fadetime, fadetype));
	}
	
	public void CrossFadeAudioSource(AudioSource audiosourceA, AnimationCurve fadecurve, float fadetime, KEnumAudioFadeType fadetype)
	{
		StartCoroutine(KCrossFadeAudioSource(audiosourceA, fadecurve, fadetime, fadetype));
	}
	
	public void CrossFadeAudioSource(AudioSource audiosourceA, AudioSource audiosourceB, AnimationCurve fadecurve, float fadetime, KEnumAudioFadeType fadetype)
	{
		StartCoroutine(KCrossFadeAudioSource(audiosourceA, audiosourceB, fadecurve, fadetime, fadetype));
	}

	/// <summary>
	/// Linear fade of one source between 0 and 1; a stopped source is first started at zero volume.
	/// </summary>
	private IEnumerator KFadeAudioSource(AudioSource audiosource, float fadetime, KEnumAudioFadeType fadetype)
	{
		float start = (fadetype == KEnumAudioFadeType.K_IN) ? 0 : 1;
		float end = (fadetype == KEnumAudioFadeType.K_IN) ? 1 : 0;
		float volumestep = 0.0f;
		
		float step = 1f / fadetime;
		
		if(!audiosource.isPlaying)
		{
			audiosource.volume = 0.0f;
			audiosource.Play();
		}
	
		while(volumestep <= 1.0f)
		{
			// With fadetime 2 and smoothDeltaTime 0.02, progress grows by 0.01 per pass, so the
			// loop runs about 100 passes; Mathf.Lerp clamps the final overshoot to the end volume.
			volumestep += step * Time.smoothDeltaTime;
			audiosource.volume = Mathf.Lerp(start, end, volumestep);
			yield return new WaitForSeconds(step * Time.smoothDeltaTime);
		}
	}
	
	/// <summary>
	/// Linear crossfade: source A moves from end to start while B moves from start to end, so K_IN
	/// fades A out and B in, and K_OUT does the reverse.
	/// </summary>
	private IEnumerator KCrossFadeAudioSource(AudioSource audiosourceA, AudioSource audiosourceB, float fadetime, KEnumAudioFadeType fadetype)
	{
		float start = (fadetype == KEnumAudioFadeType.K_IN) ? 0 : 1;
		float end = (fadetype == KEnumAudioFadeType.K_IN) ? 1 : 0;
		float volumestep = 0.0f;
		
		float step = 1f / fadetime;
		
		audiosourceA.mute = false;
		// B is unmuted and set silent before the loop so that it rises from zero.
		if(!audiosourceB.isPlaying)
		{
			audiosourceB.Play();
		}
		audiosourceB.mute = false;
		audiosourceB.volume = 0.0f;
		
		while(volumestep <= 1.0f)
		{
			volumestep += step * Time.smoothDeltaTime;
			
			audiosourceA.volume = Mathf.Lerp(end, start, volumestep);
			audiosourceB.volume = Mathf.Lerp(start, end, volumestep);
			
			// Once A is silent, it is stopped and its component disabled.
			if(audiosourceA.volume <= 0.0f)
			{
				audiosourceA.Stop();
				audiosourceA.enabled = false;
			}
		
			yield return new WaitForSeconds(step * Time.smoothDeltaTime);
		}
	}
	
	/// <summary>
	/// Single-source curve fade: K_IN reads the curve at the rising progress, and K_OUT reads it at
	/// 1 minus progress, clamped at zero. For example, progress 0.25 on K_OUT reads the curve at
	/// 0.75. Only a K_IN fade starts a stopped source, and a K_OUT fade stops the source once the
	/// curve reaches zero.
	/// </summary>
	private IEnumerator KCrossFadeAudioSource(AudioSource audiosourceA, AnimationCurve fadecurve, float fadetime, KEnumAudioFadeType fadetype)
	{
		float start = (fadetype == KEnumAudioFadeType.K_IN) ? 0 : 1;
		float end = (fadetype == KEnumAudioFadeType.K_IN) ? 1 : 0;
		float fadein = 0.0f;
		float fadeout = 1.0f;
		
		float step = 1f / fadetime;
		
		if(!audiosourceA.isPlaying && fadetype == KEnumAudioFadeType.K_IN)
		{
			audiosourceA.Play();
		}
		// Volume is forced to zero before either direction; on a K_OUT fade, the first pass then
		// sets it from the curve.
		audiosourceA.volume = 0.0f;
		
		while(fadein <= 1.0f)
		{
			fadein += step * Time.smoothDeltaTime;
			fadeout = start - fadein;
			if(fadeout <= 0.0f)
			{
				fadeout = 0.0f;
			}
		
			audiosourceA.volume = (fadetype == KEnumAudioFadeType.K_IN) ? fadecurve.Evaluate(fadein) : fadecurve.Evaluate(fadeout);
			if(audiosourceA.volume <= 0.0f && fadetype == KEnumAudioFadeType.K_OUT)
			{
				audiosourceA.Stop();
			}
			
			yield return new WaitForSeconds(step * Time.smoothDeltaTime);
		}
	}
	
	/// <summary>
	/// Curve crossfade: B follows the curve at progress p, and A follows it at end minus p, clamped
	/// to zero. For K_IN at p 0.3, A reads curve(0.7) and B reads curve(0.3). A is stopped and
	/// disabled once it is silent.
	/// </summary>
	private IEnumerator KCrossFadeAudioSource(AudioSource audiosourceA, AudioSource audiosourceB, AnimationCurve fadecurve, float fadetime, KEnumAudioFadeType fadetype)
	{
		float start = (fadetype == KEnumAudioFadeType.K_IN) ? 0 : 1;
		float end = (fadetype == KEnumAudioFadeType.K_IN) ? 1 : 0;
		float fadein = 0.0f;
		
		float step = 1f / fadetime;
		
		audiosourceA.mute = false;
		if(!audiosourceB.isPlaying)
		{
			audiosourceB.Play();
		}
		audiosourceB.mute = false;
		audiosourceB.volume = 0.0f;
		
		while(fadein <= 1.0f)
		{
			fadein += step * Time.smoothDeltaTime;
			float fadeout = end - fadein;
			if(fadeout <= 0.0f)
			{
				fadeout = 0.0f;
			}
			audiosourceA.volume = fadecurve.Evaluate(fadeout);
			audiosourceB.volume = fadecurve.Evaluate(fadein);
			
			if(audiosourceA.volume <= 0.0f)
			{
				audiosourceA.Stop();
				audiosourceA.enabled = false;
			}

			yield return new WaitForSeconds(step * Time.smoothDeltaTime);
		}
	}
	
	/// <summary>
	/// Uses separate curves evaluated at the same progress: fadeincurve drives A and fadeoutcurve
	/// drives B; A is stopped and disabled when its value reaches zero.
	/// </summary>
	private IEnumerator KCrossFadeAudioSource(AudioSource audiosourceA, AudioSource audiosourceB, AnimationCurve fadeincurve, AnimationCurve fadeoutcurve, float fadetime, KEnumAudioFadeType fadetype)
	{
		float start = (fadetype == KEnumAudioFadeType.K_IN) ? 0 : 1;
		float end = (fadetype == KEnumAudioFadeType.K_IN) ? 1 : 0;
		float volumestep = 0.0f;
		
		float step = 1f / fadetime;
		
		audiosourceA.mute = false;
		if(!audiosourceB.isPlaying)
		{
			audiosourceB.Play();
		}
		audiosourceB.mute = false;
		audiosourceB.volume = 0.0f;
		
		while(volumestep <= 1.0f)
		{
			volumestep += step * Time.smoothDeltaTime;
			float fadeout = end - volumestep;
			if(fadeout <= 0.0f)
			{
				fadeout = 0.0f;
			}
			audiosourceA.volume = fadeincurve.Evaluate(volumestep);
			audiosourceB.volume = fadeoutcurve.Evaluate(volumestep);
			
			if(audiosourceA.volume <= 0.0f)
			{
				audiosourceA.Stop();
				audiosourceA.enabled = false;
			}
		
			yield return new WaitForSeconds(step * Time.smoothDeltaTime);
		}
	}
}
