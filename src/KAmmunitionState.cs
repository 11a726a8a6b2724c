/*
 * Lifecycle stages of an ammunition object, from create through start and move to K_DESTORY, with
 * -1 for none.
 */
using UnityEngine;

public enum KAmmunitionState
{
	K_NONE = -1,
	K_CREATE = 0,
	K_START = 1,
	K_MOVE = 2,
	K_DESTORY = 3,
}
