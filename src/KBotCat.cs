/*
 * Keeps a bot's health and collision box. On Awake it adds a trigger BoxCollider sized from
 * kBoundOfEntity, plus a kinematic Rigidbody. Objects tagged Ammo subtract their damage, and each
 * hit flashes the renderer between two materials. OnControllerStateColliderEvent swaps the box
 * between the standing and crouch bounds.
 */
using UnityEngine;
using System.Collections;


public class KBotCat : KStateGameEntity 
{
	
	public float kHealth;
	
	public KBaseEntityBound kCrouchBound;
	
	public Renderer kBotRendererComponent;
	
	/// <summary>
	/// Index 1 is the hit-flash material and index 0 the normal one, so at least two entries are
	/// needed before the first hit.
	/// </summary>
	public Material[] kBotMaterial;
	
	#region -private variables-
	BoxCollider kBotCollider;
	/// <summary>
	/// Set for the whole flash, so hits during it still reduce health but do not start an
	/// overlapping coroutine.
	/// </summary>
	bool kIsHitEffectActive;
	#endregion

	#region -public methods-
	
    public override void Awake ()
	{
		base.Awake ();
		CreateCollider(kBoundOfEntity);
	}
	public override 	 void Start()
	{
		base.Start();
		kIsHitEffectActive = false;
	}
		
	public override 	 void Update ()
	{
		base.Update ();
	}

	public override void OnStateChaged(TalreLorEntityState state)
	{
	}

	public  void OnControllerStateColliderEvent(KEnumCharacterColliderState state)
	{
		switch (state) 
		{
		// Any state other than CROUCH, wall-side states included, falls back to the standing
		// bound.
		default:
			ChangeColliderBound(kBoundOfEntity);
			break;
		case KEnumCharacterColliderState.CROUCH:
			ChangeColliderBound(kCrouchBound);
			break;
		};
	}
	
	public override void OnTriggerEnter(Collider collider)
	{
		if(collider != null && collider.CompareTag("Ammo"))
		{
			KAmmunition ammo = collider.gameObject.GetComponent<KAmmunition>();
			
			// Ammo whose kLayer is K_PLAYER does no damage, and an object without a KAmmunition
			// component is ignored.
			if(ammo != null && ammo.kLayer != KAmmunitionLayer.K_PLAYER)
			{
				OnHit(ammo.kDamage);
			}
		}
	}

	
	public override void OnTriggerExit(Collider collider)
	{
	}

	public virtual void OnHit(float damage)
	{
		kHealth -= damage;
		
		//body will flicker after bullet hit
		if(!kIsHitEffectActive)StartCoroutine(HitEffect());
	}
	
	
	/// <summary>
	/// Switches materials 1, 0, 1, 0 with 0.035 s between switches, so the flash lasts about 0.105
	/// s and ends on the normal material.
	/// </summary>
	public IEnumerator HitEffect()
	{
		kIsHitEffectActive = true;
		
		kBotRendererComponent.material = kBotMaterial[1];
		
		yield return new WaitForSeconds(0.035f);
		
		kBotRendererComponent.material = kBotMaterial[0];
		
		yield return new WaitForSeconds(0.035f);
		
		kBotRendererComponent.material = kBotMaterial[1];
		
		yield return new WaitForSeconds(0.035f);
		
		kBotRendererComponent.material = kBotMaterial[0];
		
		kIsHitEffectActive = false;
	}
	#endregion
	
	#region -private methods-
	void OnDrawGizmos()
	{
        Gizmos.DrawWireCube(new Vector3(transform.position.x + kBoundOfEntity.kOffsetX, transform.position.y + kBoundOfEntity.kOffsetY, transform.position.z), new Vector3(kBoundOfEntity.kWidth, kBoundOfEntity.kHeight, kBoundOfEntity.kDepth));
	}
	
	void CreateCollider(KBaseEntityBound bound)
	{
		
		BoxCollider collider  = gameObject.AddComponent<BoxCollider>();
		
		if(collider != null)
		{
			kBotCollider = collider;
			
			collider.center = new Vector3(
				                      bound.kOffsetX,
				                      bound.kOffsetY,
				                      bound.kOffsetZ);
			
			collider.size = new Vector3(
				                    bound.kWidth,
				                    bound.kHeight,
				                    bound.kDepth);
			
			// Trigger-only, so hits arrive through OnTriggerEnter. The kinematic Rigidbody below
			// lets Unity report trigger contacts without gravity or forces moving the object.
			collider.isTrigger = true;
		}
		
		
		Rigidbody rigidbody = gameObject.AddComponent<Rigidbody>();
		
		if(rigidbody != null)
		{
			rigidbody.useGravity = false;
			
			rigidbody.isKinematic = true;
			
			rigidbody.freezeRotation = true;
		}
	}
	
	void ChangeColliderBound(KBaseEntityBound bound)
	{
		
		// Does nothing until CreateCollider has run in Awake.
		if(kBotCollider != null)
		{

			kBotCollider.center = new Vector3(
				bound.kOffsetX,
				bound.kOffsetY,
				bound.kOffsetZ);
			
			kBotCollider.size = new Vector3(
				bound.kWidth,
				bound.kHeight,
				bound.kDepth);						
		}
		
	
	}
	
	#endregion
}
