// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// Slope tuning. The replacement keeps a grounded character on falling ground within slopeLookAhead when
/// allowSlopes is set; it does not tilt the character (allowSlopeTransform, maxRotation and rotationSpeed are
/// read by subclasses only).
/// </summary>
[System.Serializable]
public class SlopeDetails
{
	public bool allowSlopes				= false;
	public bool allowSlopeTransform		= false;
	public float maxRotation			= 45.0f;
	public float rotationSpeed			= 1.0f;
	public float slopeLookAhead			= 0.1f;
}
