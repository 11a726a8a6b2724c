/*
 * Enables a chosen behaviour while this object's renderer is visible to a camera and disables it
 * when it is not.
 */
using UnityEngine;

public class KLevelVisbilityTrigger : MonoBehaviour 
{
	public MonoBehaviour kBehaviour;

	private void Awake()
	{
		if(kBehaviour == null)
		{
			// Removing the component when no behaviour is set stops the visibility callbacks from
			// running.
			Destroy(this);
		}
	}
	
	protected virtual void OnBecameVisible()
	{
		if(kBehaviour != null)
		{
			kBehaviour.enabled = true;
		}
	}
	
	protected virtual void OnBecameInvisible()
	{
		if(kBehaviour != null)
		{
			kBehaviour.enabled = false;
		}
	}
}
