/*
 * Plays a warning sound and a blinking particle effect while a laser turret is waking. OnStart
 * fetches an audio source for the clip from the level audio manager, starts emission and sound,
 * OnLoop flips emission on and off as the state timer advances, and OnEnd stops both.
 */
using UnityEngine;

/// <summary>
/// 	Turret_State_KLaserBeamWakeState.cs
/// </summary>
public class KLaserBeamWakeState : KTurretWakeState {
	/*
	 * Audio clip of warining sound.
	 */
	public AudioClip kWakeBeamAudioClip;	
	/* 
	 * Beam wake effect.
	 */
	public KBaseParticle kBeamWakeParticle;
	
	protected AudioSource kWakeBeamAudioSource;
	protected float kNextEmitTime;
	private bool kCanEmit;
	#region IMPLEMENTATION
	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate(entity);
	}
		
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart(entity);
		/*
		 * Get beam warning sound.
		 */
		kWakeBeamAudioSource	=	KLevelAudioManager.kInstance.GetAudioSource(kWakeBeamAudioClip);
		/*
		 * Begin the wake effect.
		 */
		if(kBeamWakeParticle != null) {
			kBeamWakeParticle.Emit(true);
			kNextEmitTime += .2f;
		}
				
		if(kWakeBeamAudioSource != null){
			/*
			 * Play warning sound.
			 */
			kWakeBeamAudioSource.Play();
		}
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		if(kEnabled) {
			base.OnLoop(entity);
		}
		
		// Each time kStateTimer reaches kNextEmitTime, emission toggles and the threshold moves
		// 0.2 s later. kStateTimer only advances inside base.OnLoop, so blinking pauses while
		// kEnabled is false.
		if(kStateTimer >= kNextEmitTime && kBeamWakeParticle != null) {
			kCanEmit	=	!kCanEmit;
			kBeamWakeParticle.Emit(kCanEmit);
			kNextEmitTime += .2f;
		}
	}
	
	public override void OnEnd (TalreLorEntity entity)
	{
		/* 
		 * Sound deactive
		 */
		if(kWakeBeamAudioSource != null){
			kWakeBeamAudioSource.Stop();
		}
		/*
		 * Turn off the effect.
		 */
		if(kBeamWakeParticle != null) {
			kBeamWakeParticle.Emit(false);
		}
	}
	#endregion
	
	public override KEnumTurretState GetState ()
	{
		return KEnumTurretState.K_WAKE;
	}
}
