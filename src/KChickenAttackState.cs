/*
 * On entry it stops horizontal movement and deals one hit to the target's KBotCat. It then waits
 * kAttackWaitTime and, if the target is within attack range, switches the bot to its death state
 * marked as self-destroyed.
 */
using UnityEngine;

public sealed class KChickenAttackState : KAttackBotState {

	private KBotCat kBotcat;
	public float kDamageOnAttack = 1.0f;

	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate (entity);
		// The KBotCat lookup runs once, at creation, so a target assigned later is not hit.
		if( kThisBot.kTarget != null ) {
			kBotcat = kThisBot.kTarget.GetComponent<KBotCat>();
		}
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		kAttackWaitTimer = 0.0f;
		kThisBot.MoveX(0.0f);
		if( kBotcat != null ) {
			kBotcat.OnHit(kDamageOnAttack);
		}
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		if( kEnabled ) {
			kAttackWaitTimer += Time.deltaTime;
			// The timer is never reset here, so once it passes the wait time the range check
			// repeats every frame.
			if(kAttackWaitTimer>=kAttackWaitTime) {
				if( kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kAttackRange) ) {
					KDeathBotState ds = kThisBot.GetState<KDeathBotState>();
					if( ds != null ) {
						ds.kIsSelfDestroyed = true;
						kThisBot.ChangeState(ds);
					}
				}
			}			
		}
	}
}
