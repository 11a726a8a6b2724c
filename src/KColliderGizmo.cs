using UnityEngine;

//this is a unity3d game event binding to draw prefab collider physics box
[ExecuteInEditMode, RequireComponent(typeof(Collider))]
public class KColliderGizmo : MonoBehaviour {

	public Color kColorOfBound = Color.red;
	
	/// <summary>
	/// Also draws in the editor. Bounds is an axis-aligned world box, so rotated colliders show
	/// larger.
	/// </summary>
	protected void OnDrawGizmos()
	{
		Collider kCollider = GetComponent<Collider>();
		if((Collider)null != kCollider)
		{
			Gizmos.color = kColorOfBound;
			Gizmos.DrawWireCube(kCollider.bounds.center, kCollider.bounds.size);
		}
	}
}
