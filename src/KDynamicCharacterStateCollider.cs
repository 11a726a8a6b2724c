using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Stores the character collider bond.
/// </summary>
[System.Serializable]
public class KDynamicCharacterStateCollider
{
	/// <summary>
	/// Raised with the new state each time Apply or ApplyDefault finds a match.
	/// </summary>
	public delegate void ControllerStateColliderDelegate(KEnumCharacterColliderState state);

	/// <summary>
	/// Starts at DEAFULT even before any bound has been applied.
	/// </summary>
	private KEnumCharacterColliderState	kColliderState			= KEnumCharacterColliderState.DEAFULT;
	/// <summary>
	/// May hold several bounds for the same state. Only the first match is ever applied or removed.
	/// </summary>
	public List<KCharacterStateRayCastColliderBound> kColliderStateBound = new List<KCharacterStateRayCastColliderBound>();

	public event KDynamicCharacterStateCollider.ControllerStateColliderDelegate kControllerStateColliderEvent = null;

	/// <summary>
	/// Add the specified boundinfo.
	/// </summary>
	/// <param name='boundinfo'>
	/// Boundinfo.
	/// </param>
	public void Add(KCharacterStateRayCastColliderBound boundinfo)
	{
		kColliderStateBound.Add(boundinfo);
	}
	
	/// <summary>
	/// Remove the specified state.
	/// </summary>
	/// <param name='state'>
	/// State.
	/// </param>
	public void Remove(KEnumCharacterColliderState state)
	{
		int size = kColliderStateBound.Count;
		
		for(int i=0;i<size ;i++)
		{
			if(kColliderStateBound[i].state == state)
			{
				kColliderStateBound.RemoveAt(i);
				break;
			}
		}
	}

	public bool IsStatePresent(KEnumCharacterColliderState state)
	{
		int max = kColliderStateBound.Count;
			
		for(int i=0;i<max ;i++)
		{
			if(kColliderStateBound[i].state == state)
			{
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Apply the specified controller and state.
	/// </summary>
	/// <param name='controller'>
	/// Controller.
	/// </param>
	/// <param name='state'>
	/// State.
	/// </param>
	public void Apply(RaycastCharacterController controller, KEnumCharacterColliderState state)
	{
		if(controller != null)
		{
			int max = kColliderStateBound.Count;
			
			for(int i=0;i<max ;i++)
			{
				if(kColliderStateBound[i].state == state)
				{
					kColliderState = state;
					kColliderStateBound[i].Change(controller);
					
					if(kControllerStateColliderEvent != null)
					{
						kControllerStateColliderEvent(state);
					}
					
					break;
				}
			}
		}
	}

	/// <summary>
	/// Gets the state.
	/// </summary>
	/// <returns>
	/// The state.
	/// </returns>
	public KEnumCharacterColliderState GetState()
	{
		return kColliderState;
	}

	/// <summary>
	/// Applies the default collider.
	/// </summary>
	/// <param name='controller'>
	/// Controller.
	/// </param>
	public void ApplyDefault(RaycastCharacterController controller)
	{
		int size = kColliderStateBound.Count;

		for(int i=0; i<size; i++)
		{
			if(kColliderStateBound[i].state == KEnumCharacterColliderState.DEAFULT)
			{
				kColliderState = KEnumCharacterColliderState.DEAFULT;
				kColliderStateBound[i].Change(controller);
				
				if(kControllerStateColliderEvent != null)
				{
					kControllerStateColliderEvent(kColliderState);
				}
				
				break;
			}
		}
	}
}
