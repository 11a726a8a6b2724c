/*
 * Lets a separate collider object feed contact events into a TalreLorEntity, and lets that
 * collider be switched on and off through EnableTrigger.
 */
using UnityEngine;

/// <summary>
/// Relays physics trigger and collision callbacks from this collider to talreLorEntity.
/// </summary>
public class TalreLorEntityTriggerEvent : MonoBehaviour
{
    public TalreLorEntity talreLorEntity;
    public bool kDisableOnAwake = false;
    private Collider kThisCollider = null;
    public virtual void Awake()
    {
        kThisCollider = GetComponent<Collider>();
        if (kThisCollider == null)
        {
            // Without a Collider, the whole GameObject is destroyed, not just this component, and
            // setup stops.
            Destroy(gameObject);
            return;
        }

        if (kThisCollider != null && kDisableOnAwake)
        {
            // Disabling the collider stops Unity from sending the callbacks below until
            // EnableTrigger(true) is called.
            EnableTrigger(false);
        }
    }

    public void EnableTrigger(bool state)
    {
        if (kThisCollider != null)
        {
            kThisCollider.enabled = state;
        }
    }

    protected virtual void OnTriggerEnter(Collider collider)
    {
        // Callbacks are dropped while no entity is assigned.
        if (talreLorEntity != null)
        {
            talreLorEntity.OnTriggerEnter(collider);
        }
    }

    protected virtual void OnCollisionEnter(Collision collision)
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.OnCollisionEnter(collision);
        }
    }

    protected virtual void OnCollisionExit(Collision collision)
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.OnCollisionExit(collision);
        }
    }

    protected virtual void OnTriggerExit(Collider collider)
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.OnTriggerExit(collider);
        }
    }
}
