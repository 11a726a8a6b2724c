/*
 * Ammunition layer choices: player at 24, bot at 25, and zero for none.
 */
using UnityEngine;

public enum KAmmunitionLayer
{
	K_NONE = 0,
	K_PLAYER = 24,
	K_BOT = 25,
}
