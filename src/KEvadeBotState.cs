/*
 * Runs the bot forward in its current facing at run speed, respecting the patrol bound when chase
 * confinement is on. Once the minimum time has passed and kWhenToAttack holds, it hands over to
 * attack, and leaving the state faces the target.
 */
using UnityEngine;

public class KEvadeBotState : KBaseBotState {
	
	public KEnumWhenToAttack kWhenToAttack = KEnumWhenToAttack.K_NO;

	public KEvadeBotState() : base() {
	}
	
	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		kThisBot.CrossFade(kAnimationName, 0);
	}
	
	override public void OnLoop(TalreLorEntity entity) {
		// The base loop runs even while the state is disabled, so the timer and the bot's
		// auto-attack check still advance.
		base.OnLoop(entity);
		if(kEnabled) {
			if(kThisBot.kBotControllerActive) {
				if(kThisBot.kChaseProperty.kChaseOnlyInPatrolRange) {
					if(kPatrolState.IsInPatrolBound() == false) {
						kThisBot.TurnIt();
					}
					if(kPatrolState.IsInPatrolBound() || kPatrolState.CanMoveInPatrolBound()) {
						kThisBot.MoveX(kThisBot.KForward.x);
					}
				}else {
					kThisBot.MoveX(kThisBot.KForward.x);
				}
			}else {
				if(kThisBot.kChaseProperty.kChaseOnlyInPatrolRange) {
					if(kPatrolState.IsInPatrolBound() == false) {
						kThisBot.TurnIt();
					}
					if(kPatrolState.IsInPatrolBound() || kPatrolState.CanMoveInPatrolBound()) {
						kThisBot.kVelocity = kThisBot.kMovementProperty.kRunSpeed*kThisBot.KForward;
						kThisBot.kPosition += kThisBot.kVelocity*Time.deltaTime;
					}
				}else {
					kThisBot.kVelocity = kThisBot.kMovementProperty.kRunSpeed*kThisBot.KForward;
					kThisBot.kPosition += kThisBot.kVelocity*Time.deltaTime;
				}
			}

			// Checks kMinimumStateTime first, so the state's own attack rule cannot fire straight
			// away.
			if( kStateTimer > kMinimumStateTime &&WhenToAttack(kWhenToAttack)) {
				return;
			}
		}
	}
	
	override public void OnEnd(TalreLorEntity entity) {
		kThisBot.TurnIt();
	}
	
	override public KEnumBaseBotState GetState() {return KEnumBaseBotState.EVADE;}
}
