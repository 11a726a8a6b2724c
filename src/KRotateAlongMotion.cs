/*
 * Spins the object about its local z axis while it moves, at 360 × kSpeedOfTheRotation degrees per
 * second. Velocity comes from the change in position since the previous frame, and the spin
 * direction from the sign pattern of that velocity. When the object stops, it keeps spinning at
 * the last speed only if kRotateOnZeroVelocity is set; before any motion that speed is 0.
 */
using UnityEngine;

public class KRotateAlongMotion : MonoBehaviour
{
    private Transform kTransform;
    public float kSpeedOfTheRotation = 1.0f;

    protected float kInternalSpeed;

    private Vector3 kLastPosition = Vector3.zero;

    private Vector3 kVeloctiy = Vector3.zero;

    public bool kRotateOnZeroVelocity;
    #region unityinherit
    void Awake()
    {
        kTransform = transform;
        kLastPosition = kTransform.position;
    }

    void Update()
    {
        // A zero frame time uses 1 instead, which keeps the division finite.
        float dt = Time.deltaTime <= 0 ? 1 : Time.deltaTime;

        kVeloctiy = (kTransform.position - kLastPosition) / dt;


        // Movement along z alone also counts as motion.
        if (IsVelocity(kVeloctiy))
        {
            float dir = GetDirection(kVeloctiy.normalized);

            kInternalSpeed = kSpeedOfTheRotation * dir;

            kTransform.Rotate(360 * kInternalSpeed * Vector3.forward * Time.deltaTime);
        }
        else
        {
            if (kRotateOnZeroVelocity)
            {
                kTransform.Rotate(360 * kInternalSpeed * Vector3.forward * Time.deltaTime);
            }
        }
        kLastPosition = kTransform.position;

    }



    /// <summary>
    /// Returns +1 when x ≤ 0 and y ≤ 0, or when x &lt; 0 and y &gt; 0, and -1 otherwise. For
    /// example, (-1,0) gives +1, while (1,0) and (0,1) give -1.
    /// </summary>
    private float GetDirection(Vector3 velocity)
    {
        if (velocity.x <= 0 && velocity.y <= 0)
        {
            return 1.0f;
        }
        else if (velocity.x > 0 && velocity.y < 0)
        {
            return -1.0f;
        }
        else if (velocity.x < 0 && velocity.y > 0)
        {
            return 1.0f;
        }
        return -1.0f;
    }

    public bool IsVelocity(Vector3 velocity)
    {
        if (velocity.x != 0 || velocity.y != 0 || velocity.z != 0)
        {
            return true;
        }
        return false;
    }
    #endregion

}
