/*
 * Input source of a swipe: mouse, touch or joystick.
 */
using UnityEngine;

public enum KEnumGUISwipeType
{
	K_MOUSE_SWIPE = 0,
	K_TOUCH_SWIPE = 1,
	K_JOY_SWIPE = 2,
}
