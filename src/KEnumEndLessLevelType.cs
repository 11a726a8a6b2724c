/*
 * Endless level difficulty tiers, from easy at 0 to very hard at 3.
 */
using UnityEngine;

public enum KEnumEndLessLevelType { 
	K_ENDLESS_EASY = 0,
	K_ENDLESS_MEDIUM = 1,
	K_ENDLESS_HARD = 2,
	K_ENDLESS_VERYHARD = 3,
}
