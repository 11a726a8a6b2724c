/*
 * Gun barrel facing as a sign: -1 for left and 1 for right.
 */
using UnityEngine;

public enum KEnumBaseGunBarrelDirection
{
	K_LEFT = -1,
	K_RIGHT = 1,
}
