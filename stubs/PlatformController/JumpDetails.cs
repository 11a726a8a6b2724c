// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// Jump tuning. velocity, doubleJumpVelocity and holdTime are the take-off values the jump needs.
/// </summary>
[System.Serializable]
public class JumpDetails
{
	/// <summary>
	/// Upward speed of a jump from the ground, a ladder or a wall.
	/// </summary>
	public float velocity			= 6.0f;

	/// <summary>
	/// Upward speed of the one jump allowed in the air; 0 turns the double jump off.
	/// </summary>
	public float doubleJumpVelocity	= 5.0f;

	/// <summary>
	/// Seconds that a held jump button keeps the take-off speed before gravity acts; 0 gives a fixed jump.
	/// </summary>
	public float holdTime			= 0.0f;

	/// <summary>
	/// Horizontal drag in the air, used like MovementDetails.drag.
	/// </summary>
	public float drag				= 1.0f;

	/// <summary>
	/// Below this vertical velocity an airborne character counts as FALLING.
	/// </summary>
	public float fallVelocity		= -0.5f;

	/// <summary>
	/// Seconds after touching a wall in the air during which jump is a wall jump; 0 turns wall jumps off.
	/// </summary>
	public float wallJumpTime		= 0.1f;

	/// <summary>
	/// Whether the input steers the character in the air.
	/// </summary>
	public bool canAirBorne			= true;
}
