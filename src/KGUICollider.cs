using UnityEngine;

public class KGUICollider : MonoBehaviour 
{
	/// <summary>
	/// This keeps the collider found on this GameObject at Awake.
	/// </summary>
	private BoxCollider kGuiCollider;
	// Use this for initialization
	void Awake ()
	{
		this.kGuiCollider = GetComponent<BoxCollider>();
	}
}
