/*
 * Tags an ammunition object as player, bot or turret, with -1 for none.
 */
using UnityEngine;

public enum KAmmunitionTag
{
	K_NONE= -1,
	K_PLAYER = 0,
	K_BOT = 1,
	K_TURRET = 2,
}
