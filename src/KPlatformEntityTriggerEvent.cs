/*
 * Passes each platform contact to talreLorEntity as a trigger enter with kPlayerCollider, not with
 * the touching collider. Start destroys the object if it has no Collider, and kDisableOnAwake
 * keeps that collider off until EnableTrigger(true) is called.
 */
using UnityEngine;

public class KPlatformEntityTriggerEvent : Platform {
	public TalreLorEntity talreLorEntity;
	public bool kDisableOnAwake;
	private Collider kThisCollider;
	public Collider kPlayerCollider;

	protected override void DoStart ()
	{
		base.DoStart();
		kThisCollider = GetComponent<Collider>();
		if(kThisCollider == null)
		{
			Destroy(this.gameObject);
			return ;
		}

		if(kThisCollider != null && kDisableOnAwake)
		{
			EnableTrigger(false);
		}
	}

	public void EnableTrigger(bool state)
	{
		if(kThisCollider != null)
		{
			kThisCollider.enabled = state;
		}
	}

	public override void DoAction (RaycastCollider collider, RaycastCharacterController character)
	{
		talreLorEntity.OnTriggerEnter(kPlayerCollider);
	}
}
