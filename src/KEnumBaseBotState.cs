/*
 * Behaviour states for a base bot; NONE is -1, so SLEEP is 0 and DEATH is 6.
 */
using UnityEngine;

public enum KEnumBaseBotState { 
	NONE = -1,
	SLEEP,
	IDLE,
	WANDER,
	CHASE,
	ATTACK,
	EVADE,
	DEATH,	
}
