/*
 * Axis along which a platform is created: X, Y or Z, counting from zero.
 */
using UnityEngine;

public enum KEnumCreatePlaformAxis { 
	X = 0,
	Y,
	Z,
}
