/*
 * Lets a TalreLorEntity learn when this object's renderer enters or leaves the view of any camera.
 */
using UnityEngine;

/// <summary>
/// Relays renderer visibility changes to talreLorEntity.
/// </summary>
public class TalreLorEntityVisibleEvent : TalreLorEntityEvent
{
    public TalreLorEntity talreLorEntity;
    void Awake()
    {
        if (talreLorEntity == null)
        {
            // Removes only this component, not the GameObject, when no entity is assigned.
            Destroy(this);
        }
    }

    public virtual void OnBecameVisible()
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.OnBecameVisible();
        }
    }

    public virtual void OnBecameInvisible()
    {
        if (talreLorEntity != null)
        {
            talreLorEntity.OnBecameInvisible();
        }
    }
}
