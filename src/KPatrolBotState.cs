/*
 * Walks the bot along a via-point path. On start it picks the nearest point in the facing
 * direction and moves along x until within 0.1 units of it, then turns toward the next point. With
 * the bot controller active it moves through MoveX; otherwise it sets position from a damped
 * velocity. Bound checks compare x positions with the path bounds offset by the first point's x.
 */
using UnityEngine;

public class KPatrolBotState : KBaseBotState {

	public FenviViaPointManager 	kPatrolPath	= null;
	protected FenviViaPoint			fenviViaPoint;
	protected FenviViaPoint			fenviViaPointFirst;
	/// <summary>
	/// Used as relative to the first via point: each check adds its min.x and max.x to that point's
	/// x.
	/// </summary>
	protected Bounds			kPatrolBound;
	
	public KEnumWhenToChase		kWhenToChase 	= KEnumWhenToChase.K_NO;
	
	public override void OnCreate (TalreLorEntity entity)
	{
		base.OnCreate (entity);
		if(kPatrolPath != null) {
			fenviViaPointFirst	= kPatrolPath.GetWaypointFirst();
			kPatrolBound 	= kPatrolPath.GetBound();
		}
	}
	
	public override void OnStart (TalreLorEntity entity)
	{
		base.OnStart (entity);
		if( kPatrolPath != null ) {
			// Picked again on every start, so re-entering patrol resumes from the nearest point
			// ahead.
			fenviViaPoint = kPatrolPath.GetWayPointClosureTo(entity, kThisBot.KForward);
		}
		if( fenviViaPoint != null ) {
			kThisBot.TurnIt( fenviViaPoint.kTransform.position );
		}
		kThisBot.CrossFade(kAnimationName, 0.0f);
	}
	
	public override void OnLoop (TalreLorEntity entity)
	{
		if( kEnabled ) {
			base.OnLoop (entity);
			if( kThisBot.kBotControllerActive ) {
				if( fenviViaPoint != null ) {
					// Only x distance counts, so a height difference between bot and point doesn't
					// prevent arrival.
					float distance = Mathf.Abs(kThisBot.kPosition.x - fenviViaPoint.kTransform.position.x);
					if(distance <= 0.1f) {
						fenviViaPoint = kPatrolPath.GetWaypointNext(fenviViaPoint);
						if( fenviViaPoint != null ) {
							kThisBot.TurnIt( fenviViaPoint.kTransform.position );
						}
					}
					// If the path has no next point, fenviViaPoint stays null and MoveX is no
					// longer called.
					kThisBot.MoveX(kThisBot.KForward.x);
				}
			}
			else {
				if( fenviViaPoint != null ) {
					float distance = Mathf.Abs(kThisBot.kPosition.x - fenviViaPoint.kTransform.position.x);
					if(distance <= 0.1f) {
						fenviViaPoint = kPatrolPath.GetWaypointNext(fenviViaPoint);
						if( fenviViaPoint != null ) {
							kThisBot.TurnIt( fenviViaPoint.kTransform.position );
						}
					}
				}
				// Example: with damping 5 at 60 fps the lerp factor is about 0.083, so velocity
				// closes about 8% of the gap to run speed each frame.
				kThisBot.kVelocity = Vector3.Lerp(kThisBot.kVelocity, kThisBot.kMovementProperty.kRunSpeed * kThisBot.KForward, Time.deltaTime * kThisBot.kMovementProperty.kGroundDamping);
				kThisBot.kPosition += kThisBot.kVelocity * Time.deltaTime;
			}
			// Chasing is considered only after kMinimumStateTime, so the bot cannot leave patrol
			// on the frame it enters.
			if( (kStateTimer>kMinimumStateTime) && WhenToChase(kWhenToChase) ) {
				return;
			}
		}
	}

	/// <summary>
	/// Example: first point x 10, bound min -5 and max 5; a target at x 12 passes, x 15 fails
	/// because the test is strict. With checkchaseheight, the target must also not be below and
	/// must be less than kChaseHeight above the bot.
	/// </summary>
	public bool IsTargetInPatrolBound(bool checkchaseheight=false) {
		if( fenviViaPointFirst != null && kThisBot.kTarget != null ) {
			Vector3 v = fenviViaPointFirst.kTransform.position;
			if( checkchaseheight == true ) {
				if( kThisBot.kTarget.kPosition.x > (v.x+kPatrolBound.min.x)) {
					if( kThisBot.kTarget.kPosition.x < (v.x+kPatrolBound.max.x)) {
						float targetLen = kThisBot.kTarget.kPosition.y - kThisBot.kPosition.y;
						if(kThisBot.IsTargetBelow()==false && targetLen < kThisBot.kChaseProperty.kChaseHeight) {
							return true;
						}	
					}
				}
			}
			else {
				if( kThisBot.kTarget.kPosition.x > (v.x+kPatrolBound.min.x)) {
					if( kThisBot.kTarget.kPosition.x < (v.x+kPatrolBound.max.x)) {
						return true;
					}	
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True only when the bot is outside the bound and facing back toward it, with forward x
	/// exactly 1 left of min or exactly -1 right of max.
	/// </summary>
	public bool CanMoveInPatrolBound() {
		if( fenviViaPointFirst != null ) {
			Vector3 v = fenviViaPointFirst.kTransform.position;
			if(kThisBot.kPosition.x < (v.x+kPatrolBound.min.x)) {
				if(kThisBot.KForward.x == 1.0f) {
					return true;
				}
			}
			if(kThisBot.kPosition.x > (v.x+kPatrolBound.max.x)) {
				if(kThisBot.KForward.x == -1.0f) {
					return true;
				}
			}
		}
		return false;
	}
	
	public bool IsInPatrolBound() {
		if( fenviViaPointFirst != null ) {
			Vector3 v = fenviViaPointFirst.kTransform.position;
			if( kThisBot.kPosition.x > (v.x+kPatrolBound.min.x)) {
				if( kThisBot.kPosition.x < (v.x+kPatrolBound.max.x)) {
					return true;
				}	
			}
		}
		return false;
	}
	
	public override void OnObstacle (GameObject obstacle)
	{
		kThisBot.TurnOtherDirection();
		kThisBot.kVelocity	= Vector3.zero;
		// Runs after the turn, so the chosen point lies in the new direction.
		fenviViaPoint			= kPatrolPath.GetWayPointClosureTo((TalreLorEntity)kThisBot, kThisBot.KForward);
	}

	public override void OnEnd (TalreLorEntity entity)
	{
	}

	public override KEnumBaseBotState GetState ()
	{
		return KEnumBaseBotState.WANDER;
	}
}
