/*
 * Order in which endless-level pieces are picked: in order, reversed, random, or uniquely random.
 */
using UnityEngine;

public enum KEnumEndLessLevelGenerationType { 
	K_LEVEL_ORDERLY = 0,
	K_LEVEL_REVERSE = 1,
	K_LEVEL_RANDOMLY = 2,
	K_LEVEL_UNIQUE_RANDOMLY = 3,
}
