/*
 * Relays trigger contacts to a linked entity. Awake caches the collider, destroys the whole object
 * if none exists, and can start with the collider disabled.
 */
using UnityEngine;

/// <summary>
/// Passes this collider's trigger contacts on to talreLorEntity.
/// </summary>
public class KEntityTriggerEvent : MonoBehaviour 
{
	public TalreLorEntity talreLorEntity			= null;
	public bool kDisableOnAwake				= false;

	Collider kThisCollider;

	public virtual void Awake()
	{
		kThisCollider = GetComponent<Collider>();

		if(kThisCollider == null)
		{
			Destroy(gameObject);return;
		}
		
		if(kThisCollider != null && kDisableOnAwake) EnableTrigger(false);
	}
	
	public void EnableTrigger(bool state)
	{
		if(kThisCollider != null) kThisCollider.enabled = state;
	}
	
	protected virtual void OnTriggerEnter(Collider collider)
	{
		// Enter is forwarded only while this object is on LAYER17; exit is forwarded on any layer.
		if(talreLorEntity != null && gameObject.layer == (int)KEnumLayer.LAYER17)
			talreLorEntity.OnTriggerEnter(collider);
	}
	
	protected virtual void OnTriggerExit(Collider collider)
	{
		if(talreLorEntity != null)
			talreLorEntity.OnTriggerExit(collider);
	}
}
