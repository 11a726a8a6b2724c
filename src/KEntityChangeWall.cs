/*
 * Same four-state switch as the advanced entity, but one shared Black, Green and Red material is
 * applied to every renderer in kEntityRenderer. Green always puts the collider on the GreenWall
 * layer. The timer's Enable picks the on-enable or on-disable type, and setting kEnitiyChangeType
 * applies a type immediately.
 */
using UnityEngine;

public class KEntityChangeWall : KEntityTimer 
{
	public KEnumEntityChangeType kEntityTypeOnEnable;
	public KEnumEntityChangeType kEntityTypeOnDisable;
	public Renderer[] kEntityRenderer;
	public Material kBlackMaterial;
	public Material kGreenMaterial;
	public Material kRedMaterial;
	public Collider kColliderOfTheEntity;
	
	private KEnumEntityChangeType kpEnitiyChangeType;
	
	protected int kLayerOfTheEntityCollider = 18;
	
	public virtual KEnumEntityChangeType kEnitiyChangeType
	{
		get
		{
			return kpEnitiyChangeType;
		}
		set
		{
			kpEnitiyChangeType = value;
			ChangeEntityType(kpEnitiyChangeType);
		}
	}

	public override void Start ()
	{
		base.Start ();
	}
	
	protected override void OnGoingToEnable ()
	{
		
	}
	
	protected override void OnGoingToDisable ()
	{
		
	}
	
	protected override void Enable(bool state )
	{
		if (state)
		{
			ChangeEntityType(kEntityTypeOnEnable);
		}
		else
		{
			ChangeEntityType(kEntityTypeOnDisable);
		}
		
		// The type is applied before base.Enable, so with kPersistState the last look stays when
		// the component turns itself off.
		base.Enable( state );
	}
	
	protected void ChangeEntityType(KEnumEntityChangeType type)
	{
		switch (type) 
		{
		// Dummy hides every renderer and moves the collider to the Dummy layer. The other three
		// cases show the renderers again, and null entries are skipped in every case.
		case KEnumEntityChangeType.Dummy: 
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Dummy;
			for (int i = 0 ; i < kEntityRenderer.Length; ++i)
			{
				if (kEntityRenderer[i] != null)
				{
					kEntityRenderer[i].enabled = false;
				}
			}
			break;
		case KEnumEntityChangeType.Black:
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Floor;
			for (int i = 0 ; i < kEntityRenderer.Length; ++i)
			{
				if (kEntityRenderer[i] != null)
				{
					kEntityRenderer[i].enabled = true;
					// If the material is null, the renderer is still enabled and keeps its current
					// material.
					if (kBlackMaterial != null)
					{
						kEntityRenderer[i].material = kBlackMaterial;
					}
				}
			}
			break;
		case KEnumEntityChangeType.Green:
			// There is no wall or green choice in this class: Green always means the GreenWall
			// layer.
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.GreenWall;
			for (int i = 0 ; i < kEntityRenderer.Length; ++i)
			{
				if (kEntityRenderer[i] != null)
				{
					kEntityRenderer[i].enabled = true;
					if (kGreenMaterial != null)
					{
						kEntityRenderer[i].material = kGreenMaterial;
					}
				}
			}
			break;
		case KEnumEntityChangeType.Red:
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Red;
			for (int i = 0 ; i < kEntityRenderer.Length; ++i)
			{
				if (kEntityRenderer[i] != null)
				{
					kEntityRenderer[i].enabled = true;
					if( kRedMaterial != null )
					{
						kEntityRenderer[i].material = kRedMaterial;
					}
				}
			}
			break;
		default: break;
		}
	}
}
