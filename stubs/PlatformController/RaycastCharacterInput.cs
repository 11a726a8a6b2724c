// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// What the controller reads from the player each frame. Subclasses write the values in their own Update.
/// </summary>
public class RaycastCharacterInput : MonoBehaviour
{
	/// <summary>
	/// Horizontal input: ±1 runs on the ground, anything smaller walks.
	/// </summary>
	public virtual float x { get; protected set; }

	/// <summary>
	/// Vertical input: above 0 climbs, below 0 ducks, climbs down and drops through pass-through platforms.
	/// </summary>
	public float y { get; protected set; }

	/// <summary>
	/// True only on the frame the jump button goes down.
	/// </summary>
	public bool jumpButtonDown { get; protected set; }

	public bool jumpButtonHeld { get; protected set; }

	/// <summary>
	/// True only on the frame the duck button goes down.
	/// </summary>
	public bool duckButtonDown { get; protected set; }

	public bool duckButtonHeld { get; protected set; }
}
