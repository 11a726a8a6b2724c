/*
 * Shows and hides an entity on the KEntityTimer cycle by toggling all its renderers. While off,
 * its collider sits on the Dummy layer; when back on, the collider's own layer is restored.
 */
using UnityEngine;

public class KEntityEnable : KEntityTimer 
{
	public Renderer[] kRendererOfTheEntity;
	public Collider kColliderOfTheEntity;
	
	protected int kLayerOfTheEntityCollider = 18;
	
	public override void Start ()
	{
		// Captured before base.Start, so the original layer, not Dummy, is the one restored.
		if (kColliderOfTheEntity != null)
			kLayerOfTheEntityCollider = kColliderOfTheEntity.gameObject.layer;
		base.Start ();
	}
	
	protected override void OnGoingToEnable ()
	{
		
	}
	
	protected override void OnGoingToDisable ()
	{
		
	}
	
	/// <summary>
	/// Does not call base.Enable, so kPersistState has no effect on this component.
	/// </summary>
	protected override void Enable( bool state )
	{
		for (int i = 0; i < kRendererOfTheEntity.Length; ++i)
		{
			if (kRendererOfTheEntity[i] != null)
			{
				if (state)
				{
					kRendererOfTheEntity[i].enabled = true;
				}
				else
				{
					kRendererOfTheEntity[i].enabled = false;
				}
			}
		}
		if (kColliderOfTheEntity != null)
		{
			if (state)
			{
				kColliderOfTheEntity.gameObject.layer = kLayerOfTheEntityCollider;
			}
			else
			{
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Dummy;
			}
		}
	}
}
