// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// Ground movement tuning. Speeds are in units per second; drag divides the horizontal velocity once a frame.
/// </summary>
[System.Serializable]
public class MovementDetails
{
	/// <summary>
	/// Top speed for input below ±1 and in the air.
	/// </summary>
	public float walkSpeed			= 3.0f;

	/// <summary>
	/// Top speed for full ±1 input on the ground.
	/// </summary>
	public float runSpeed			= 5.0f;

	/// <summary>
	/// Speed gained per second at full input.
	/// </summary>
	public float acceleration		= 30.0f;

	/// <summary>
	/// The horizontal velocity is divided by this each frame without input; 1 keeps it.
	/// </summary>
	public float drag				= 1.2f;

	/// <summary>
	/// Penetrations and speeds at or below this are ignored.
	/// </summary>
	public float skinSize			= 0.001f;

	/// <summary>
	/// Lowest vertical velocity, so it is negative.
	/// </summary>
	public float terminalVelocity	= -15.0f;

	/// <summary>
	/// Runtime: set while a duck that started at speed carries the character on.
	/// </summary>
	[HideInInspector]
	public bool isRolling			= false;
}
