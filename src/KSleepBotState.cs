/*
 * Idle state that plays its animation on start and, each enabled frame after the base loop, checks
 * whether to attack using kWhenToAttack.
 */
using UnityEngine;

public class KSleepBotState : KBaseBotState {

	public KEnumWhenToAttack	kWhenToAttack 	= KEnumWhenToAttack.K_NO;
	
	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate (entity);
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart (entity);
		kThisBot.CrossFade(kAnimationName, 0.0f);
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		if( kEnabled ) {
			base.OnLoop (entity);
			if( WhenToAttack(kWhenToAttack) ) {
				return;
			}
		}
	}
	
	/// <summary>
	/// Reports this state as SLEEP.
	/// </summary>
	public override KEnumBaseBotState GetState ()
	{
		return KEnumBaseBotState.SLEEP;
	}
}
