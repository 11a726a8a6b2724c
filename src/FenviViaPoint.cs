using UnityEngine;

/// <summary>
/// A patrol point of a FenviViaPointManager; the manager calls OnCreate from its Awake.
/// </summary>
public class FenviViaPoint : MonoBehaviour
{
	[HideInInspector]
	public Transform kTransform;

	public void OnCreate()
	{
		kTransform = transform;
	}
}
