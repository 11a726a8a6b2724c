/*
 * Which axis or combination of axes a camera follows, from single axes up to all three.
 */
using UnityEngine;

public enum KEnumCameraFollowAxis { 
	X,
	Y,
	Z,
	XY,
	ZX,
	YZ,
	XYZ,	
}
