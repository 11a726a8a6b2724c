/*
 * Serializable flags recording which sides a collision came from: left, right, top or bottom.
 */
using System;
using UnityEngine;

[Serializable]
public struct KBaseCollisionEvent {
	public bool fromLeft;
	public bool fromRight;
	public bool fromTop;
	public bool fromBottom;
}
