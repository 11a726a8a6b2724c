/*
 * Axis choice for an endless level: X, Y or Z, counting from zero.
 */
using UnityEngine;

public enum KEnumEndLessAxis { 
	K_X,
	K_Y,
	K_Z,
}
