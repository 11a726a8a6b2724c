/*
 * Switches a timed entity between Dummy, Black, Green and Red looks. Each state moves one collider
 * to a matching layer and shows every listed renderer with that state's material from its own info
 * entry; Dummy hides the renderers instead. KEntityTimer drives the switch through Enable, which
 * applies the on-enable or on-disable type. Group controllers assign kEnitiyChangeType directly,
 * and the setter applies that type at once.
 */
using UnityEngine;

public class KEntityChangeAdvanced : KEntityTimer 
{
	public virtual KEnumEntityChangeType kEnitiyChangeType
	{
		get
		{
			return kpEnitiyChangeType;
		}
		set
		{
			// The field is stored before ChangeEntityType runs, so the getter already reports the
			// new type. Assigning the same type again reapplies the layer and the materials.
			kpEnitiyChangeType = value;
			ChangeEntityType(kpEnitiyChangeType);
		}
	}
	
	/// <summary>
	/// Read only when Green is applied, so a later change has no effect until Green is set again.
	/// KEntityGroupPlatformChange sets it to true for vertical groups.
	/// </summary>
	public bool kBehaveAsWallOnGreen = false;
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
		
		// The type is applied before the base call, so with kPersistState the component switches
		// itself off only after its final look is in place.
		base.Enable(state);
	}
	
	protected void ChangeEntityType(KEnumEntityChangeType type)
	{
		switch (type) 
		{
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
						// If the material is null, the renderer stays visible with whatever
						// material it already had.
						if (kEntityInfo[i].kBlackMaterial != null)
						{
							kEntityInfo[i].kEntityRenderer.material = kEntityInfo[i].kBlackMaterial;
						}
					}
				}
			}
			break;
		case KEnumEntityChangeType.Green:
			// This null check covers only the choice of layer; the renderer loop below runs either
			// way.
			if (kColliderOfTheEntity != null)
				if (kBehaveAsWallOnGreen)
				{
					kColliderOfTheEntity.gameObject.layer = KLayerManager.Wall;
				}
				else
				{
					kColliderOfTheEntity.gameObject.layer = KLayerManager.Green;
				}
			for (int i = 0; i < kEntityInfo.Length; ++i)
			{
				if (kEntityInfo[i] != null && kEntityInfo[i].kEntityRenderer != null)
				{
					kEntityInfo[i].kEntityRenderer.enabled = true;
					if (kEntityInfo[i].kGreenMaterial != null)
					{
						kEntityInfo[i].kEntityRenderer.material = kEntityInfo[i].kGreenMaterial;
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
