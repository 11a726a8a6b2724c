/*
 * Makes a platform dip and spring back when hit from above, running one bounce coroutine at a
 * time. DoAction starts DoHit only while isActive is set, and DoHit clears the flag. DoHit then
 * moves the platform each frame and finally restores its saved position and the flag.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// Moving platform upward when given impulse. Overrides Platform
/// </summary>
public class SpringMovePlatform : Platform
{
    /// <summary>
    /// Stops a second coroutine from starting while one is already running.
    /// </summary>
    private bool isActive = true;
    public override void DoAction(RaycastCollider collider, RaycastCharacterController character)
    {
        if (isActive && collider.direction == RC_Direction.DOWN)
        {
            StartCoroutine(DoHit());
        }
    }

    private IEnumerator DoHit()
    {
        isActive = false;
        Vector3 pos = myTransform.position;
        float BounceRate = 1.0f;
        float velocity = -2;
        myTransform.Translate(0, velocity * Time.deltaTime, 0);
        velocity -= Physics.gravity.y * Time.deltaTime;
        yield return null;
        // Each rise above the saved height resets velocity to -2 and lowers BounceRate by 0.1, so
        // gravity's push grows until the loop ends near 0.5.
        while (BounceRate > 0.5f)
        {
            if (myTransform.position.y - pos.y > 0)
            {
                BounceRate -= 0.1f;
                velocity = -2;
                myTransform.Translate(0, velocity * Time.deltaTime, 0);
                velocity -= Physics.gravity.y * Time.deltaTime / BounceRate;
                yield return null;
            }

            myTransform.Translate(0, velocity * Time.deltaTime, 0);
            velocity -= Physics.gravity.y * Time.deltaTime / BounceRate;
            yield return null;
        }

        // Clears any leftover offset from the per-frame moves.
        myTransform.position = pos;
        isActive = true;
    }

    private float Bounce(float x)
    {
        return Mathf.Abs(Mathf.Sin(x));
    }

    /// <summary>
    /// A way for player to attach onto the platform.
    /// Player becomes a child of platform.
    /// </summary>
    public override Transform ParentOnStand(RaycastCharacterController character)
    {
        return myTransform;
    }
}
