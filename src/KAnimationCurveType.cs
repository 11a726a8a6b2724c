/*
 * Kinds of animation curve: transform, rotation, scale, and color with or without alpha.
 */
using UnityEngine;

public enum KAnimationCurveType { 
	K_TRANSFORM_CURVE = 0,
	K_ROTATION_CURVE = 1,
	K_SCALE_CURVE = 2,
	K_COLOR_CURVE = 3,
	K_COLOR_NOALPHA_CURVE = 4,
}
