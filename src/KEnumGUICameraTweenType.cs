/*
 * How a GUI camera reaches its target: a snap or a move toward it.
 */
using UnityEngine;

public enum KEnumGUICameraTweenType{ 
	Snap = 0,
	MoveTo = 1,
}
