/*
 * Base class for interactive elements. When kIsAutoCollider is set, Init sizes a BoxCollider from
 * kBoundOfTheElement, adding the collider if it is missing. It also makes sure the object has a
 * kinematic Rigidbody with gravity off, so the object can be hit without physics moving it.
 * SetState is an empty hook, and GetState returns kGuiState.
 */
using UnityEngine;

public abstract class KGUIControlElement : KGUIElement
{
	protected KGUIState kGuiState = KGUIState.K_GUI_NORMAL;
	
	public bool kIsAutoCollider = true;
	
	
	public override void Init()
	{
		base.Init();

		if(kIsAutoCollider)
		{
			BoxCollider boxCollider = gameObject.GetComponent<BoxCollider>();
			if(boxCollider)
			{
				boxCollider.center = kBoundOfTheElement.center;
				boxCollider.size = kBoundOfTheElement.extents;
			}
			else
			{
				boxCollider = gameObject.AddComponent<BoxCollider>();

				boxCollider.center = kBoundOfTheElement.center;
				boxCollider.size = kBoundOfTheElement.extents;
			}

			if(boxCollider != null)
			{
				Rigidbody rigidBody = gameObject.GetComponent<Rigidbody>();
				if(rigidBody != null)
				{
					rigidBody.isKinematic = true;
					rigidBody.useGravity = false;
				}
				else
				{
					rigidBody = gameObject.AddComponent<Rigidbody>();
					if(rigidBody)
					{
						rigidBody.isKinematic = true;
						rigidBody.useGravity = false;
					}
				}
			}
		}
	}

	protected virtual void SetState(KGUIState state)
	{
		
	}
	
	public virtual KGUIState GetState()
	{
		return kGuiState;
	}


}
