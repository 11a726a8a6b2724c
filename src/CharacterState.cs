/*
 * Movement states a character can be in, with spaced values grouping ground moves, air states,
 * holding and climbing, and jumps; NONE is -1.
 */
using UnityEngine;

public enum CharacterState { 
	NONE = -1,
	IDLE = 0,
	DUCKING = 10,
	WALKING = 20,
	RUNNING = 30,
	SLIDING = 40,
	ROLLING = 50,
	AIRBORNE = 110,
	FALLING = 120,
	HOLDING = 210,
	CLIMBING = 220,
	LEDGE_HANGING = 240,
	LEDGE_CLIMBING = 250,
	ROPE_CLIMBING = 260,
	ROPE_HANGING = 270,
	ROPE_SWING = 280,
	JUMPING = 310,
	DOUBLE_JUMPING = 320,
	WALL_JUMPING = 330,
	WALL_SLIDING = 340,
}
