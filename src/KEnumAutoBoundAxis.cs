/*
 * Axes an automatic bound applies to: X, Y or both; NONE is -1, so X_ONLY is 0.
 */
using UnityEngine;

public enum KEnumAutoBoundAxis { 
	NONE = -1,
	X_ONLY,
	Y_ONLY,
	XY,	
}
