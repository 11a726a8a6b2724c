/*
 * Entity change variants: Dummy at 0, then Black, Green and Red.
 */
using UnityEngine;

public enum KEnumEntityChangeType{ 
	Dummy = 0,
	Black = 1,
	Green =  2,
	Red = 3,
}
