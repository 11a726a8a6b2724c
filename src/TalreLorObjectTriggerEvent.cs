/*
 * Trigger component that needs a Collider on its GameObject and can start with that collider
 * disabled. EnableTrigger switches the collider on or off.
 */
using UnityEngine;

public class TalreLorObjectTriggerEvent : MonoBehaviour
{
    public MonoBehaviour talreLorObject;

    public bool kDisableOnAwake;

    private Collider kThisCollider;

    public virtual void Awake()
    {
        kThisCollider = GetComponent<Collider>();
        if (kThisCollider == null)
        {
            // Without a collider the whole GameObject is destroyed at the end of the frame. The
            // return skips the disabling step.
            Destroy(gameObject);
            return;
        }
        if (kThisCollider != null && kDisableOnAwake == true)
        {
            // Disabling the collider stops trigger callbacks until EnableTrigger(true) is called.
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

    /// <summary>
    /// Enter and exit hooks only check talreLorObject and do nothing else; subclasses override them.
    /// </summary>
    protected virtual void OnTriggerEnter(Collider collider)
    {


        if (talreLorObject != null)
        {
        }
    }

    protected virtual void OnTriggerExit(Collider collider)
    {


        if (talreLorObject != null)
        {
        }
    }
}
