/*
 * Stands the bot still. After the minimum time it tries its chase rule, or else patrols if that is
 * enabled, and it can flip its facing at a set interval.
 */
using UnityEngine;

public class KIdleBotState : KBaseBotState {

	
	public KEnumWhenToChase kWhenToChase = KEnumWhenToChase.K_NO;

	public bool kAutoPatrolAfterStateTime = false;
	
	public bool kAutoTurnAction = false;
	
	public float kAutoTurnTime = 1.0f;

	public KIdleBotState() : base() {
	}

	public override void OnCreate(TalreLorEntity entity) {
		base.OnCreate(entity);
	}

	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		kThisBot.CrossFade(kAnimationName, 0);
	}

	override public void OnLoop(TalreLorEntity entity) {
		if(kEnabled) {
			base.OnLoop(entity);
			if(kStateTimer >= kMinimumStateTime) {
				if(WhenToChase(kWhenToChase)) {
					return;
				}else if(kAutoPatrolAfterStateTime && kPatrolState != null) {
					kThisBot.ChangeState(kPatrolState);
					return;
				}
			}
			if(kThisBot.kBotOnGround) {
				// Auto-turn flips only on the ground and only after kAutoTurnTime seconds since
				// the last turn. Each flip restamps that time, so with a value of 1.0 the bot
				// turns about once a second.
				if(kAutoTurnAction && kThisBot.CanTurnThisTime(kAutoTurnTime)) {
					kThisBot.TurnOtherDirection();
				}
			}
		}
	}

	override public void OnEnd(TalreLorEntity entity) {

	}

	override public KEnumBaseBotState GetState() {return KEnumBaseBotState.IDLE;}
}
