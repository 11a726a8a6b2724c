/*
 * Copies each enable or disable call onto one optional MonoBehaviour's enabled flag, then passes
 * the call on to the base timer.
 */
using UnityEngine;

public class KEntityBehaviourEnable : KEntityTimer
{
	public MonoBehaviour kBehaviour;
	
	protected override void OnGoingToEnable()
	{
	}
	
	protected override void OnGoingToDisable()
	{
	}
	
	protected override void Enable(bool state)
	{
		if (kBehaviour != null)
		{
			kBehaviour.enabled = state;
		}
		
		base.Enable(state);
	}
}
