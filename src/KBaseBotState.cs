/*
 * Shared base for the bot's state behaviours, plus the enums that configure their transitions.
 * OnCreate caches the owning bot and looks up its idle, patrol, chase and attack states once;
 * every transition helper then uses these, and a missing state simply disables transitions into
 * it. OnLoop advances kStateTimer and, outside the attack state, tries the bot's configured
 * auto-attack. The WhenTo helpers test a condition and call ChangeState, returning true so callers
 * can stop their loop for that frame, while CanChaseTheTarget tests the same chase conditions
 * without switching. Trigger contacts apply ammo damage and maintain a set of bots touching
 * obstacles.
 */
using UnityEngine;

//Base class, all State class call this class.
//***************************** BOT STATE ****************************************

public enum KEnumWhenToChase {
	K_NO,
	K_IF_SEE_IT,
	K_IF_IN_CHASE_RANGE,
	K_IF_IN_PATROL_RANGE,
	K_IF_SEE_IT_AND_IN_CHASE_RANGE,
	K_IF_SEE_IT_AND_NOT_IN_CHASE_RANGE,
	K_IF_SEE_IT_AND_IN_PATROL_RANGE,
}

public enum KEnumWhenToPatrol {
	K_NO,
	K_WAIT_TIME,
	K_IF_NOT_SEE_IT,
	K_IF_NOT_IN_CHASE_RANGE,
	K_IF_NOT_IN_PATROL_RANGE,
	K_IF_OUT_OF_PATROL_RANGE,
	K_IF_NOT_IN_CHASE_RANGE_WITH_WAIT_TIME,
	K_IF_NOT_IN_PATROL_RANGE_WITH_WAIT_TIME,
}

public enum KEnumWhenToIdle {
	K_NO,
	K_WAIT_TIME,
}

public enum KEnumWhenToAttack {
	K_NO,
	K_IF_SEE_IT,
	K_IF_IN_ATTACK_RANGE,
	K_IF_IN_CHASE_RANGE,
}

public enum KEnumWhenToEvade {
	/// <summary>
	/// This member is listed first, so it is the value 0 that an unset KEnumWhenToEvade field
	/// holds.
	/// </summary>
	K_IF_IN_EVADE_RANGE,
	K_NO,
}

public abstract class KBaseBotState : TalreLorEntityState {

	protected KBaseBot kThisBot;
	public string kAnimationName = "not assigned";
	/// <summary>
	/// Seconds a state must last before the wait-time transitions fire; it is compared against
	/// kStateTimer.
	/// </summary>
	public float kMinimumStateTime = 1;
	/// <summary>
	/// Reset in OnStart and advanced by deltaTime in OnLoop, so overrides must call both base
	/// methods for the wait-time rules to work.
	/// </summary>
	protected float kStateTimer;

	protected KIdleBotState kIdleState;
	protected KPatrolBotState kPatrolState;
	protected KChaseBotState kChaseState;
	protected KAttackBotState kAttackState;

	public abstract KEnumBaseBotState GetState();

	protected KBaseBotState() : base() {
	}

	public override void OnCreate (TalreLorEntity entity) {
		// Assumes the entity is a KBaseBot; GetStateMembers then fills only the cached states that
		// are still null.
		kThisBot = entity as KBaseBot;
		GetStateMembers();
	}

	private void GetStateMembers() {
		if(kIdleState == null) {
			kIdleState = kThisBot.GetState<KIdleBotState>();
		}
		if(kPatrolState == null) {
			kPatrolState = kThisBot.GetState<KPatrolBotState>();
		}
		if(kChaseState == null) {
			kChaseState = kThisBot.GetState<KChaseBotState>();
		}
		if(kAttackState == null) {
			kAttackState = kThisBot.GetState<KAttackBotState>();
		}
	}

	/// <summary>
	/// Bots currently touching an obstacle; CanMoveFurther is blocked for that bot until one of
	/// its own collisions clears it.
	/// </summary>
	static System.Collections.Generic.HashSet<KBaseBot> kBotsTouchingObstacles = new System.Collections.Generic.HashSet<KBaseBot>();

	public bool CanMoveFurther() {
		if(kBotsTouchingObstacles.Contains(kThisBot)) {
			return false;
		}
		return true;
	} 

	override public void OnStart (TalreLorEntity entity) {
		kStateTimer = 0;
	}
	
	override public void OnLoop (TalreLorEntity entity) {
		kStateTimer += Time.deltaTime;
		// The attack state is excluded, so this check only moves other states into attack.
		if(GetState() != KEnumBaseBotState.ATTACK) {
			if(WhenToAttack(kThisBot.kAttackProperty.kWhenToAttack)) {
				return;
			}
		}
	}
	
	override public void OnEnd (TalreLorEntity entity) {
		
	}

	//to turn this bot, call from a inner state
	public virtual void OnCollideStart(Collider collider) {
		// Ammo in its K_DESTORY state is ignored, so a spent round deals no damage.
		if(collider.gameObject.layer == KLayerManager.Ammo) {
			KAmmunition ammo = collider.GetComponent<KAmmunition>();
			if(ammo != null) {
				if(ammo.GetState() != KAmmunitionState.K_DESTORY){
					OnHit(ammo.kDamage);
				}
			}
		}
		// Tests the collider's layer bit against kObstacleLayers. Layer 8 is bit 256, so a mask
		// containing 256 counts it.
		if(((1 << collider.gameObject.layer) & kThisBot.kObstacleLayers.value) != 0) {
			kBotsTouchingObstacles.Add(kThisBot);
			// The obstacle reaction goes to the current state, which is not necessarily this one,
			// and idle bots ignore it.
			KBaseBotState s = kThisBot.GetState(false) as KBaseBotState;
			if(s.GetState() != KEnumBaseBotState.IDLE) { 
				s.OnObstacle(collider.gameObject);
			}
		} 
	}

	public virtual void OnCollideEnd(Collider collider) {
		// Removal is keyed on the Obstacle tag rather than on the layer mask used when adding.
		if(collider.CompareTag("Obstacle")) {
			kBotsTouchingObstacles.Remove(kThisBot);
		}
	}
	
	public virtual void OnObstacle(GameObject obstacle) {
	}
	public virtual void OnHit(float damage) {
		// Health drops first, then the flash plays, then a transition happens. A bot that is still
		// alive may switch to chase or attack. A dead one goes to death with kIsSelfDestroyed
		// cleared, so a score popup appears.
		kThisBot.kDefaultProperty.kHealth -= damage;
		if(kThisBot.kDefaultProperty.kIsGetHit) {
			kThisBot.OnHit(kThisBot.kDefaultProperty.kHealth);
		}
		if(kThisBot.kDefaultProperty.kHealth > 0) {
			KBaseBotState cs = kThisBot.GetState(false) as KBaseBotState;
			// The else branch is also reached by a bot that is already chasing. With
			// kChaseIfGetHit and kAttackIfGetHit both true, a chasing bot that is hit switches to
			// attack.
			if( cs.GetState() != KEnumBaseBotState.CHASE && kThisBot.kChaseProperty.kChaseIfGetHit) {
				if(kChaseState != null) {
					kThisBot.ChangeState(kChaseState);
				}
			} else if(cs.GetState() != KEnumBaseBotState.ATTACK && kThisBot.kAttackProperty.kAttackIfGetHit) {
				if(kAttackState != null) {
					kThisBot.ChangeState(kAttackState);
				}
			}
		}else if(kThisBot.kDefaultProperty.kHealth <= 0) {
			KDeathBotState s = kThisBot.GetState<KDeathBotState>();
			if(s != null) {
				s.kIsSelfDestroyed = false;
				kThisBot.ChangeState(s);
			}
		}
	}  
	
	public bool WhenToIdle(KEnumWhenToIdle when) {
		// Only K_WAIT_TIME can switch, and only after strictly more than kMinimumStateTime seconds
		// in the state.
		switch(when) {
			case KEnumWhenToIdle.K_NO:
			break;
			case KEnumWhenToIdle.K_WAIT_TIME:
			if(kIdleState != null) {
				if(kStateTimer > kMinimumStateTime) {
					kThisBot.ChangeState(kIdleState);
					return true;
				}
			}
			break;
		}
		return false;
	}
	
	public bool WhenToChase(KEnumWhenToChase when) {
		// Every case ends in ChangeState to chase and returns true; K_NO and any unlisted value
		// fall through to false.
		switch(when) {
			case KEnumWhenToChase.K_IF_SEE_IT: 
			// Sight uses the see-angle window from kTargetProperty, with kChaseHeight as the
			// height limit.
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight
				)) {
				if(kChaseState != null) {
					kThisBot.ChangeState(kChaseState);
					return true;
				}
			}
			break;
			case KEnumWhenToChase.K_IF_IN_CHASE_RANGE: 
			if(kThisBot.IsTargetInChaseRange()) {
				if(kChaseState != null) {
					kThisBot.ChangeState(kChaseState);
					return true;
				}
			}
			break;
			case KEnumWhenToChase.K_IF_IN_PATROL_RANGE: 
			if(kPatrolState != null) {
				// Uses the patrol state's check of whether the target is inside its patrol bound.
				if(kPatrolState.IsTargetInPatrolBound()) {
					if(kChaseState != null) {
						kThisBot.ChangeState(kChaseState);
						return true;
					}
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_IN_CHASE_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight
				)) {
				if(kThisBot.IsTargetInChaseRange()) {
					if(kChaseState != null) {
						kThisBot.ChangeState(kChaseState);
						return true;
					}
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_NOT_IN_CHASE_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
				) {
				if(!kThisBot.IsTargetInChaseRange()) {
					if(kChaseState != null) {
						kThisBot.ChangeState(kChaseState);
						return true;
					}
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_IN_PATROL_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight
				)) {
				if(kPatrolState != null) {
					if(kPatrolState.IsTargetInPatrolBound()) {
						if(kChaseState != null) {
							kThisBot.ChangeState(kChaseState);
							return true;
						}
					}
				}
			}
			break;
		}
		return false;
	}
	
	public bool CanChaseTheTarget(KEnumWhenToChase when) {
		// Mirrors WhenToChase case for case, but only reports the result and leaves the state
		// unchanged.
		switch(when) {
			case KEnumWhenToChase.K_IF_SEE_IT: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
				) {
				return true;
			}
			break;
			case KEnumWhenToChase.K_IF_IN_CHASE_RANGE: 
			if(kThisBot.IsTargetInChaseRange()) {
				return true;
			}
			break;
			case KEnumWhenToChase.K_IF_IN_PATROL_RANGE: 
			if(kPatrolState != null) {
				if(kPatrolState.IsTargetInPatrolBound()) {
					return true;
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_IN_CHASE_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
				) {
				if(kThisBot.IsTargetInChaseRange()) {
					return true;
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_NOT_IN_CHASE_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
				) {
				if(!kThisBot.IsTargetInChaseRange()) {
					return true;
				}
			}
			break;
			case KEnumWhenToChase.K_IF_SEE_IT_AND_IN_PATROL_RANGE: 
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
			) {
				if(kPatrolState != null) {
					if(kPatrolState.IsTargetInPatrolBound()) {
						return true;
					}
				}
			}
			break;
		}
		return false;
	}
	
	//Return value: is switched state 
	public bool WhenToAttack(KEnumWhenToAttack when) {
		switch(when) {
			case KEnumWhenToAttack.K_IF_SEE_IT:
			if(kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
				) {
				if(kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kAttackRange)) {
					if(kAttackState != null) {
						kThisBot.ChangeState(kAttackState);
						return true;
					}
				}
			}
			break;
			case KEnumWhenToAttack.K_IF_IN_ATTACK_RANGE:
			// Requires the target to be inside kAttackRange but outside kNonAttackRange, and level
			// with the bot. With ranges of 5 and 2, an x gap of 3 attacks and a gap of 1 does not.
			if(kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kAttackRange)
				&& !kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kNonAttackRange) 
				&& !kThisBot.IsTargetAbove()
				&& !kThisBot.IsTargetBelow()
			) {
				if(kAttackState != null) {
					kThisBot.ChangeState(kAttackState);
					return true;
				}
			}
			break;
			case KEnumWhenToAttack.K_IF_IN_CHASE_RANGE: 
			// Uses the chase range in place of the attack range, and still requires the target to
			// be level.
			if(kThisBot.IsTargetInChaseRange()
			   && !kThisBot.IsTargetAbove()
			   && !kThisBot.IsTargetBelow()
			) {
				if(kAttackState != null) {
					kThisBot.ChangeState(kAttackState);
					return true;
				}
			}
			break;
		}
		return false;
	}
	
	public bool WhenToPatrol(KEnumWhenToPatrol when) {
		switch(when) {
			// Switches once kStateTimer passes kMinimumStateTime, whatever the target is doing.
			case KEnumWhenToPatrol.K_WAIT_TIME:
			if(kPatrolState != null) {
				if(kStateTimer > kMinimumStateTime) {
					kThisBot.ChangeState(kPatrolState);
					return true;
				}
			}
			break;
			
			case KEnumWhenToPatrol.K_IF_NOT_SEE_IT: 
			if(!kThisBot.CanSeeTheTarget(
				kThisBot.kTargetProperty.kMinSeeAngle, 
				kThisBot.kTargetProperty.kMaxSeeAngle,
				kThisBot.kChaseProperty.kChaseHeight)
			) {
				if(kPatrolState != null) {
					kThisBot.ChangeState(kPatrolState);
					return true;
				}
			}
			break;
			case KEnumWhenToPatrol.K_IF_NOT_IN_CHASE_RANGE: 
			if(!kThisBot.IsTargetInChaseRange()) {
				if(kPatrolState != null) {
					kThisBot.ChangeState(kPatrolState);
					return true;
				}
			}
			break;
			case KEnumWhenToPatrol.K_IF_NOT_IN_PATROL_RANGE: 
			if(kPatrolState != null) {
				if(!kPatrolState.IsTargetInPatrolBound()) {
					kThisBot.ChangeState(kPatrolState);
					return true;
				}
			}
			break;
			case KEnumWhenToPatrol.K_IF_OUT_OF_PATROL_RANGE: 
			if(kPatrolState != null) {
				// Unlike K_IF_NOT_IN_PATROL_RANGE, this tests the bot's own position against the
				// patrol bound, not the target's.
				if(!kPatrolState.IsInPatrolBound()) {
					kThisBot.ChangeState(kPatrolState);
					return true;
				}
			}
			break;
			case KEnumWhenToPatrol.K_IF_NOT_IN_CHASE_RANGE_WITH_WAIT_TIME:
			// The minimum state time and the out-of-range test must both hold in the same frame.
			if(kStateTimer > kMinimumStateTime) {
				if(!kThisBot.IsTargetInChaseRange()) {
					if(kPatrolState != null) {
						kThisBot.ChangeState(kPatrolState);
						return true;
					}
				}
			}
			break;
			case KEnumWhenToPatrol.K_IF_NOT_IN_PATROL_RANGE_WITH_WAIT_TIME:
			if(kPatrolState != null) {
				if(kStateTimer > kMinimumStateTime) {
					if(!kPatrolState.IsTargetInPatrolBound()) {
						kThisBot.ChangeState(kPatrolState);
						return true;
					}
				}
			}
			break;
		}	
		return false;
	} 

	public bool WhenToEvade(KEnumWhenToEvade when) {
		switch(when)	{
			case KEnumWhenToEvade.K_IF_IN_EVADE_RANGE:
			// Evades when the target is inside kNonAttackRange and level with the bot; the evade
			// state is looked up on every call rather than cached.
			if(kThisBot.IsTargetInRange(kThisBot.kAttackProperty.kNonAttackRange)
				&& !kThisBot.IsTargetAbove()
				&& !kThisBot.IsTargetBelow()
			){
				KEvadeBotState s = kThisBot.GetState<KEvadeBotState>();
				if(s != null) {
					kThisBot.ChangeState(s);
					return true;
				}
			}
			break;
		}
		return false;
	}
}
