/*
 * Bot attack kinds: mine, shoot or axe; NONE is -1, so MINE is 0.
 */
using UnityEngine;

public enum KEnumBotAttackType { 
	NONE = -1,
	MINE,
	SHOOT,
	AXE,
}
