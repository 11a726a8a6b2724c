/*
 * How a platform is built: by scaling or by duplicating, with None at -1.
 */
using UnityEngine;

public enum KEnumCreatePlatformType { 
	None = -1,
	Scale = 0,
	Duplicate,
}
