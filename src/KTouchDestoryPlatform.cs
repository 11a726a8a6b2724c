/*
 * A platform that, on the first hit from a collider whose direction is DOWN, enables the linked
 * event component once and then ignores every later hit.
 */
using UnityEngine;

public class KTouchDestoryPlatform : Platform
{
    public KTouchDestoryPlatformEvent kTouchDestoryPlatformEvent;
    private bool isActive = true;

    public KTouchDestoryPlatform()
    {
        
    }

    protected override void DoStart()
    {
        
    }

    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (isActive && collider.direction == RC_Direction.DOWN)
        {
            DestroyThePlatform();
            isActive = false;
        }
    }

    private void DestroyThePlatform()
    {
        // With no event assigned nothing is enabled, yet the platform still deactivates.
        if(kTouchDestoryPlatformEvent != null)
        {
            kTouchDestoryPlatformEvent.enabled = true;
        }
    }
}
