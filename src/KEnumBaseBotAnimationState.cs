/*
 * Animation states for a base bot: none, idle, walk, run, crouch and death.
 */
using UnityEngine;

public enum KEnumBaseBotAnimationState { 
	NONE,
	IDLE,
	WALK,
	RUN,	
	CROUCH,
	DEATH,
}
