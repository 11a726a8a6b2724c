/*
 * Door states: locked at -1, open at 0 and closed at 1.
 */
using UnityEngine;

public enum KBaseDoorState
{   
	K_LOCKED = -1,
	K_OPEN = 0,
	K_CLOSE = 1,
}
