/*
 * One debris piece: its collider, the rigidbody found next to it, and the local pose recorded at
 * creation, hidden in the inspector.
 */
using UnityEngine;

[System.Serializable]
public class KEntityDebrisInfo 
{
	public Collider kCollider						= null;
	
	[HideInInspector]
	public Rigidbody kRigidbody						= null;
	[HideInInspector]
	public Vector3 kStartLocalPosition				= Vector3.zero;
	[HideInInspector]
	public Quaternion kStartLocalRotation			= Quaternion.identity;
}
