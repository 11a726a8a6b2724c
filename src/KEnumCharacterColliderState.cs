/*
 * Character collider shapes by pose, such as in air, crouching, shooting and wall sliding.
 */
using UnityEngine;

public enum KEnumCharacterColliderState { 
	DEAFULT = 0,
	INAIR,
	CROUCH,
	SHOOT,
	SHOOT_UP,
	WALL_SLIDE,
	WALL_SIDE_LEFT,
	WALL_SIDE_RIGHT,
}
