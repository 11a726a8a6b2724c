/*
 * Per-renderer variant of the wall entity: each KEntityChangeAdvancedInfo entry carries its own
 * renderer and its own Black, Green and Red materials. Each state sets the collider layer and
 * swaps those materials, or hides the renderers for Dummy. Enable, called by KEntityTimer, applies
 * the on-enable or on-disable type before the base persistence check. Assigning kEnitiyChangeType
 * applies a type at once.
 */
using UnityEngine;

public class KEntityChangeWallAdvanced : KEntityTimer 
{
	public virtual KEnumEntityChangeType kEnitiyChangeType
	{
		get
		{
			return kpEnitiyChangeType;
		}
		set
		{
			// Stored first so the getter matches what was just applied.
			kpEnitiyChangeType = value;
			ChangeEntityType(kpEnitiyChangeType);
		}
	}
	
	public KEnumEntityChangeType kEntityTypeOnEnable;
	public KEnumEntityChangeType kEntityTypeOnDisable;
	public KEntityChangeAdvancedInfo[] kEntityInfo;
	public Collider kColliderOfTheEntity;
	
	private KEnumEntityChangeType kpEnitiyChangeType;
	
	protected int kLayerOfTheEntityCollider = 18;
	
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
		
		// Runs after the type change, so a persisting component stops with its final look shown.
		base.Enable(state);
	}
	
	protected void ChangeEntityType(KEnumEntityChangeType type)
	{
		switch (type) 
		{
		// Dummy moves the collider to the Dummy layer and disables every listed renderer. Null
		// entries and null renderers are skipped.
		case KEnumEntityChangeType.Dummy: 
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Dummy;
			for (int i = 0; i < kEntityInfo.Length; ++i)
			{
				if (kEntityInfo[i] != null)
				{
					if (kEntityInfo[i].kEntityRenderer != null)
					{
						kEntityInfo[i].kEntityRenderer.enabled = false;
					}
				}
			}
			break;
		case KEnumEntityChangeType.Black:
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Floor;
			for (int i = 0; i < kEntityInfo.Length; ++i)
			{
				if (kEntityInfo[i] != null)
				{
					if (kEntityInfo[i].kEntityRenderer != null)
					{
						kEntityInfo[i].kEntityRenderer.enabled = true;
						if (kEntityInfo[i].kBlackMaterial != null)
						{
							kEntityInfo[i].kEntityRenderer.material = kEntityInfo[i].kBlackMaterial;
						}
					}
				}
			}
			break;
		// Green shows the green materials but puts the collider on the Dummy layer, the same layer
		// Dummy uses. In this class the two states therefore differ only in what is drawn.
		case KEnumEntityChangeType.Green:
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Dummy;
			for (int i = 0; i < kEntityInfo.Length; ++i)
			{
				if (kEntityInfo[i] != null)
				{
					if (kEntityInfo[i].kEntityRenderer != null)
					{
						kEntityInfo[i].kEntityRenderer.enabled = true;
						// If the material is null, the renderer stays enabled with its previous
						// material.
						if (kEntityInfo[i].kGreenMaterial != null)
						{
							kEntityInfo[i].kEntityRenderer.material = kEntityInfo[i].kGreenMaterial;
						}
					}
				}
			}
			break;
		case KEnumEntityChangeType.Red:
			if (kColliderOfTheEntity != null)
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Red;
			for (int i = 0; i < kEntityInfo.Length; ++i)
			{
				if (kEntityInfo[i] != null)
				{
					if (kEntityInfo[i].kEntityRenderer != null)
					{
						kEntityInfo[i].kEntityRenderer.enabled = true;
						if (kEntityInfo[i].kRedMaterial != null)
						{
							kEntityInfo[i].kEntityRenderer.material = kEntityInfo[i].kRedMaterial;
						}
					}
				}
			}
			break;
		default: break;
		}
	}
}
