/*
 * Once kWaitTime has passed, moves the object each frame by kVelocity scaled by
 * Time.smoothDeltaTime. With kSmoothReflect, it advances a separate target kPosition and eases the
 * transform toward it, so the object trails its ideal path. Reflect mirrors the velocity using
 * kReflectionVector as the normal and flattens it to the xy plane.
 */
using UnityEngine;

public class KTranslateGameObject : MonoBehaviour
{
    protected Transform kTransform;

    public bool kSmoothReflect;

    public float kWaitTime;

    protected bool kIsEnabled;

    #region SmoothReflection

    public Vector3 kVelocity = Vector3.zero;

    public float kSmoothingTime = 1;

    protected Vector3 kPosition = Vector3.zero;

    protected Vector3 kRefVelocity = Vector3.zero;

    #endregion

    protected Vector3 kReflectionVector = Vector3.right;

    protected void Start()
    {
        kIsEnabled = false;
        kTransform = transform;

        kPosition = kTransform.position;

        // Invoke finds EnableThis by its string name, so renaming that method silently disables
        // movement.
        Invoke("EnableThis", kWaitTime);

    }

    protected void EnableThis()
    {
        kIsEnabled = true;
    }

    #region UpdateRegion

    void Update()
    {
        if (kIsEnabled)
        {
            if (kSmoothReflect)
            {
                kPosition += kVelocity * Time.smoothDeltaTime;
                // The blend factor is kSmoothingTime × frame time. At 1 and 60 fps, about 1.7% of
                // the gap closes each frame, and a factor of 1 or more snaps straight to
                // kPosition.
                kTransform.position = Vector3.Lerp(kTransform.position, kPosition, kSmoothingTime * Time.smoothDeltaTime);
            }
            else
            {
                // kPosition is not advanced here, so turning kSmoothReflect on later eases the
                // object back toward a stale point.
                kTransform.position += kVelocity * Time.smoothDeltaTime;
            }
        }
    }

    #endregion

    #region reflectMethod

    public void SetReflectVector(Vector3 plane)
    {
        kReflectionVector = plane;
    }

    public void SetVelocity(Vector3 velocity)
    {
        kVelocity = velocity;
    }

    public Vector3 GetVelocity()
    {
        return kVelocity;
    }

    public void Reflect()
    {
        // With velocity (3,2,0) and normal (1,0,0), v − 2(v·n)n gives (−3,2,0). The formula
        // assumes a unit-length normal.
        kVelocity = Vector3.Reflect(kVelocity, kReflectionVector);
        kVelocity.z = 0.0f;
    }
    #endregion
}
