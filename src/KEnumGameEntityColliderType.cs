/*
 * Collider shape kinds for a game entity: box, sphere or capsule.
 */
using UnityEngine;

public enum KEnumGameEntityColliderType 
{
	Box = 0,
	Sphere,
	Capsule,
}
