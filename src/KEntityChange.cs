/*
 * Switches an entity between the Dummy, Black, Green and Red looks, where each type sets the
 * collider object's layer and shows or hides the listed renderers with a matching material. The
 * timer's Enable applies kEntityTypeOnEnable or kEntityTypeOnDisable before handing the state to
 * the base class. Setting kEnitiyChangeType from outside, as KPowerSwitchEntity does, applies a
 * type at once.
 */
using UnityEngine;

public class KEntityChange : KEntityTimer
{
	public KEnumEntityChangeType 	kEntityTypeOnEnable;
	public KEnumEntityChangeType 	kEntityTypeOnDisable;
	
	public Renderer[] 				kEntityRenderer;
	
	public bool 					kBehaveAsWallOnGreen = false;
	
	public Material 				kBlackMaterial;
	public Material 				kGreenMaterial;
	public Material 				kRedMaterial;
	
	public Collider 				kColliderOfTheEntity;
	
	protected 	int 				kLayerOfTheEntityCollider = KLayer.K_ENTITIES_DUMMY;

	private KEnumEntityChangeType kpEnitiyChangeType;
	
	public virtual KEnumEntityChangeType kEnitiyChangeType
    {
        get { return kpEnitiyChangeType; }
        // Every assignment reapplies layer and materials, even when the value is unchanged.
        set { kpEnitiyChangeType = value; ChangeEntityType(kpEnitiyChangeType); }
    }

	public override void Start()
	{
		base.Start();
	}

	protected override void OnGoingToEnable()
	{
	}
	
	protected override void OnGoingToDisable()
	{
	}
	
	protected override void Enable(bool state)
	{
		if (state)
		{
			ChangeEntityType(kEntityTypeOnEnable);
		}
		else
		{
			ChangeEntityType(kEntityTypeOnDisable);
		}
		// The type is applied before the base timer sees the state, so the look is already updated
		// when base logic runs.
		base.Enable(state);
	}
	
	protected void ChangeEntityType(KEnumEntityChangeType type)
	{
		switch(type)
		{
			case KEnumEntityChangeType.Dummy:
		{
				if (kColliderOfTheEntity != null)
				{
					// Dummy only moves the collider to the dummy layer and hides the renderers;
					// their materials are left as they were.
					kColliderOfTheEntity.gameObject.layer = KLayer.K_ENTITIES_DUMMY;	
				}
			
				// kEntityRenderer must be assigned; null entries are skipped.
				for (int counter = 0; counter < kEntityRenderer.Length; counter++)
				{
					if (kEntityRenderer[counter] != null)
					{
						kEntityRenderer[counter].enabled = false;
					}
				}
		}
				break;
			
			case KEnumEntityChangeType.Black:
		{
				if (kColliderOfTheEntity != null)
				{
					kColliderOfTheEntity.gameObject.layer = KLayer.K_ENTITIES_BLACK;
				}
			
				for (int counter = 0; counter < kEntityRenderer.Length; counter++)
				{
					if (kEntityRenderer[counter] != null)
					{
						kEntityRenderer[counter].enabled = true; //must be black material
						
						// Without a black material the renderer is still shown, keeping whatever
						// material it already had.
						if (kBlackMaterial != null)
						{
							kEntityRenderer[counter].material = kBlackMaterial;
						}
					}
				}
		}
				break;
			
			case KEnumEntityChangeType.Green:
		{
				if (kColliderOfTheEntity != null)
				{
					// With kBehaveAsWallOnGreen the collider goes on the green entity layer;
					// otherwise it becomes a platform, the same layer KRotateCubeSideProperty
					// gives non-red cube sides.
					if (kBehaveAsWallOnGreen)
					{
						kColliderOfTheEntity.gameObject.layer = KLayer.K_ENTITIES_GREEN;
					}
					else
					{
						kColliderOfTheEntity.gameObject.layer = KLayer.K_PLATFORM;	
					}
				}
			
				for (int counter = 0; counter < kEntityRenderer.Length; counter++)
				{
					if (kEntityRenderer[counter] != null)
					{
						kEntityRenderer[counter].enabled = true; //must be green material
						
						if (kGreenMaterial != null)
						{
							kEntityRenderer[counter].material = kGreenMaterial;
						}
					}
				}
		}
				break;
			
			case KEnumEntityChangeType.Red:
		{
				if (kColliderOfTheEntity != null)
				{
					kColliderOfTheEntity.gameObject.layer = KLayer.K_ENTITIES_RED;
				}
			
				for (int counter = 0; counter < kEntityRenderer.Length; counter++)
				{
					if (kEntityRenderer[counter] != null)
					{
						kEntityRenderer[counter].enabled = true; //must be red material
							
						if (kRedMaterial != null)
						{
							kEntityRenderer[counter].material = kRedMaterial;
						}
					}
				}
		}
				break;
		}
	}
}
