/*
 * Enable calls only set the target behaviour's enabled flag; each disable call also flips kState
 * and applies kEntityTypeOnEnable or kEntityTypeOnDisable by it, so the look alternates from one
 * disable to the next.
 */
using UnityEngine;

public class KEntityBehaviourChange : KEntityChange
{
	public MonoBehaviour kBehaviour;
	
	public bool kState = false;
	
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
		
		if (state)
		{
			// nothing
		}
		else
		{
			kState = !kState;
			
			if(kState)
			{
				ChangeEntityType(kEntityTypeOnEnable);
			}
			else
			{
				ChangeEntityType(kEntityTypeOnDisable);
			}
		}
	}
}
