/*
 * Holds a bot in place while it plays its attack animation. Once a wait has passed, it returns the
 * bot to patrol if the target is out of attack range, above or below.
 */
using UnityEngine;

public class KAttackBotState : KBaseBotState {

	public float kAttackWaitTime = 0;
	protected float kAttackWaitTimer;

	public KAttackBotState() : base() {
	}

	public override void OnCreate(TalreLorEntity entity) {
		base.OnCreate(entity);
		kAttackWaitTimer = 0;
	}

	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		kAttackWaitTimer = 0;
		kThisBot.CrossFade(kAnimationName, 0);
		// A zero wait becomes the clip length on the first start and stays that way, since it is
		// no longer zero afterwards.
		if(kAttackWaitTime == 0) {
			kAttackWaitTime = kThisBot.GetLengthOfTheAnimation(kAnimationName);
		}
		kThisBot.MoveX(0);
	}

	override public void OnLoop(TalreLorEntity entity) {
		if(kEnabled) {
			base.OnLoop(entity);
			kAttackWaitTimer += Time.deltaTime;
			if(kAttackWaitTimer >= kAttackWaitTime) {
				if( !kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kAttackRange)
					|| kThisBot.IsTargetAbove()
					|| kThisBot.IsTargetBelow()
				) {
					if(kPatrolState != null) {
						kThisBot.ChangeState(kPatrolState);
					}
				}
			}
		}
	}

	override public void OnEnd(TalreLorEntity entity) {

	}

	override public KEnumBaseBotState GetState() {return KEnumBaseBotState.ATTACK;}
}
