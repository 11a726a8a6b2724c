/*
 * Runs the bot forward in its facing, either through the controller's input or by moving kPosition
 * itself, optionally confined to the patrol path's bound. It turns toward the target once the
 * target is far enough behind or ahead. Obstacles reverse the bot, and the configured patrol rule
 * can end the chase.
 */
using UnityEngine;

public class KChaseBotState : KBaseBotState {

	public KEnumWhenToPatrol kWhenToPatrol = KEnumWhenToPatrol.K_NO;
	public KEnumWhenToIdle kWhenToIdle = KEnumWhenToIdle.K_NO;
	public bool kChaseOnlyInPatrolRange = false;

	public float kChaseTurnDistance = 1;

	private FenviViaPoint fenviViaPoint;
	private Bounds kPatrolBound;

	public KChaseBotState() : base() {
	}

	public override void OnCreate(TalreLorEntity entity) {
		base.OnCreate(entity);
		if(kThisBot.kChaseProperty.kChaseOnlyInPatrolRange) {
			if(kPatrolState != null) {
				if(kPatrolState.kPatrolPath != null) {
					kPatrolBound = kPatrolState.kPatrolPath.GetBound();
				}
			}else {
				// Without a patrol state, the confinement flag is cleared on the shared chase
				// property, which affects every state that reads it.
				kThisBot.kChaseProperty.kChaseOnlyInPatrolRange = false;
			}
		}
	}

	override public void OnStart(TalreLorEntity entity) {
		base.OnStart(entity);
		if(kPatrolState != null && 
		   kThisBot.kChaseProperty.kChaseOnlyInPatrolRange &&
		   kPatrolState.kPatrolPath != null) {
			fenviViaPoint = kPatrolState.kPatrolPath.GetWaypointFirst();
		}
		kThisBot.CrossFade(kAnimationName, 0);
		kThisBot.TurnIt();
	}

	override public void OnLoop(TalreLorEntity entity) {
		if(kEnabled) {
			base.OnLoop(entity);

			if(kThisBot != null) {
				if(kThisBot.kBotControllerActive) {
					if(kThisBot.kChaseProperty.kChaseOnlyInPatrolRange) {
						// When confined, the bot keeps running while the target is in the patrol
						// bound and turns back once it leaves the bound itself. Otherwise it runs
						// only while inside the bound or while allowed to move there.
						if(kPatrolState != null && kPatrolState.IsTargetInPatrolBound(false)) {
							kThisBot.MoveX(kThisBot.KForward.x);
							if( !kPatrolState.IsInPatrolBound()) {
								kThisBot.TurnIt();
							}
						}else if(kPatrolState.IsInPatrolBound() || kPatrolState.CanMoveInPatrolBound()) {
							kThisBot.MoveX(kThisBot.KForward.x);
						}
					}else {
						kThisBot.MoveX(kThisBot.KForward.x);
					}
				}else {
					if(kThisBot.kChaseProperty.kChaseOnlyInPatrolRange) {
						if(kPatrolState.IsTargetInPatrolBound(false)) {
							kThisBot.kVelocity = kThisBot.kMovementProperty.kRunSpeed*kThisBot.KForward;
							kThisBot.kPosition += kThisBot.kVelocity*Time.deltaTime;
							if(kPatrolState.IsInPatrolBound() == false) {
								kThisBot.TurnIt();
							}
						}else if(kPatrolState.IsInPatrolBound() || kPatrolState.CanMoveInPatrolBound()) {
							kThisBot.kVelocity = kThisBot.kMovementProperty.kRunSpeed*kThisBot.KForward;
							kThisBot.kPosition += kThisBot.kVelocity*Time.deltaTime;
						}
					}else {
						// Velocity eases toward run speed. With damping 10 and a 0.02 second
						// frame, each frame closes 20 percent of the gap.
						kThisBot.kVelocity = Vector3.Lerp(kThisBot.kVelocity, kThisBot.kMovementProperty.kRunSpeed*kThisBot.KForward, Time.deltaTime * kThisBot.kMovementProperty.kGroundDamping);
						kThisBot.kPosition += kThisBot.kVelocity*Time.deltaTime;
					}
				}
				
				// Turning waits for an x gap above kChaseTurnDistance and for the bot to be
				// grounded, so it does not flip while the target is almost overhead or during a
				// jump.
				if(kThisBot.CanTurn(kChaseTurnDistance)) {
					if(kThisBot.kBotOnGround) {
						kThisBot.TurnIt();
					}
				}
				if(WhenToPatrol(kWhenToPatrol)) {
					return;
				}
			}
		}
	}
	
	override public void OnEnd(TalreLorEntity entity) {
		
	}
	
	override public void OnObstacle(GameObject obstacle) {
		// Reverses and stops dead, so the bot does not keep pushing into the obstacle.
		kThisBot.TurnOtherDirection();
		kThisBot.kVelocity = Vector3.zero;
		if(kThisBot.kPlayer != null) {
			KIdleBotState s = kThisBot.GetState<KIdleBotState>();
			if(s != null) {
			}
		}
	}
	
	override public KEnumBaseBotState GetState() {return KEnumBaseBotState.CHASE;}
}
