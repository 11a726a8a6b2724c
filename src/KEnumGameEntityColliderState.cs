/*
 * Game entity collider poses: default, duck, roll and wall slide.
 */
using UnityEngine;

public enum KEnumGameEntityColliderState 
{
	Default = 0,
	Duck,
	Roll,
	WallSlide,
}
