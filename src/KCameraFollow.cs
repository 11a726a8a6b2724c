/*
 * Moves this behaviour's transform toward a target along the axes chosen by kCameraFollowAxis,
 * once per OnUpdate. Each Follow method sets the chosen coordinates to the target's coordinate
 * plus kOffset, either directly or through Mathf.SmoothDamp with the base class's kVelocity, and
 * keeps the other axes at their current values. OnStart disables following when no target is set
 * and replaces kOffset.x with a world point taken from the camera view. kPosition3D carries the
 * computed coordinates between frames.
 */
using UnityEngine;

public sealed class KCameraFollow : KCameraBaseBehaviour
{
    #region DataMember
    /// <summary>
    /// The ZX choice is handled by FollowXZ.
    /// </summary>
    public KEnumCameraFollowAxis kCameraFollowAxis;

    public Transform kTargetToFollow;

    public bool kUseSmoothFollow;

    public Vector3 kOffset = Vector3.zero;

    public float kSmoothingTime = 1.0f;

    private Vector3 kPosition3D = Vector3.zero;

    #endregion

    #region InheritBehaviour

    public override void OnCreate()
    {
        base.OnCreate();
    }

    public override void OnStart()
    {
        // SetTarget turns following back on with a non-null target. With a null target, OnUpdate
        // skips regardless of kEnabled.
        if (kTargetToFollow == null)
        {
            kEnabled = false;
        }
        // Only x is replaced, and with an absolute world x rather than a distance from the camera.
        // It becomes 0 when no camera is found.
        kOffset.x = FindOffsetFromEdge().x;
    }

    public void SetTarget(Transform target)
    {
        kTargetToFollow = target;
        if (kTargetToFollow != null)
        {
            kEnabled = true;
        }
    }

    public override void OnUpdate()
    {
        if (kTargetToFollow != null && kEnabled)
        {
            switch (kCameraFollowAxis)
            {
                case KEnumCameraFollowAxis.X:
                    kTransform.position = FollowX();
                    break;
                case KEnumCameraFollowAxis.Y:
                    kTransform.position = FollowY();
                    break;
                case KEnumCameraFollowAxis.Z:
                    kTransform.position = FollowZ();
                    break;
                case KEnumCameraFollowAxis.XY:
                    kTransform.position = FollowXY();
                    break;
                case KEnumCameraFollowAxis.ZX:
                    kTransform.position = FollowXZ();
                    break;
                case KEnumCameraFollowAxis.YZ:
                    kTransform.position = FollowYZ();
                    break;
                case KEnumCameraFollowAxis.XYZ:
                    kTransform.position = FollowXYZ();
                    break;
                default:
                    break;
            }
        }
    }

    #endregion

    #region FollowMethods

    /// <summary>
    /// Returns the world position of the viewport point 90% across the bottom edge, at depth 0. For
    /// an orthographic camera at x 0 with size 5 and a 16:9 view, the width is 17.78, so x = -8.89
    /// + 0.9 × 17.78 ≈ 7.11.
    /// </summary>
    protected Vector3 FindOffsetFromEdge()
    {
        if (kCamera != null)
        {
            Camera c = kCamera.GetCamera();
            if (c != null)
            {
                Vector3 point = c.ViewportToWorldPoint(new Vector3(0.9f, 0.0f, 0));
                return point;
            }
        }
        return Vector3.zero;
    }

    protected Vector3 FollowX()
    {
        if (kUseSmoothFollow)
        {
            // SmoothDamp eases toward the target in about kSmoothingTime seconds and keeps its
            // speed in kVelocity between frames. Every mode shares that velocity, so changing the
            // follow axis carries the speed over.
            kPosition3D.x = Mathf.SmoothDamp(kTransform.position.x, kTargetToFollow.position.x + kOffset.x, ref kVelocity.x, kSmoothingTime);
        }
        else
        {
            kPosition3D.x = kTargetToFollow.position.x + kOffset.x;
        }
        // Slerp clamps its factor, so once Time.time reaches 1 second this returns the computed
        // position unchanged. Earlier frames get only a partial blend that curves around the world
        // origin; at Time.time 0.5 the result is about halfway.
        return Vector3.Slerp(kTransform.position, new Vector3(kPosition3D.x, kTransform.position.y, kTransform.position.z), Time.time);
    }

    protected Vector3 FollowY()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.y = Mathf.SmoothDamp(kTransform.position.y, kTargetToFollow.position.y + kOffset.y, ref kVelocity.y, kSmoothingTime);
        }
        else
        {
            kPosition3D.y = kTargetToFollow.position.y + kOffset.y;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kTransform.position.x, kPosition3D.y, kTransform.position.z), Time.time);
    }

    protected Vector3 FollowZ()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.z = Mathf.SmoothDamp(kTransform.position.z, kTargetToFollow.position.z + kOffset.z, ref kVelocity.z, kSmoothingTime);
        }
        else
        {
            kPosition3D.z = kTargetToFollow.position.z + kOffset.z;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kTransform.position.x, kTransform.position.y, kPosition3D.z), Time.time);
    }

    /// <summary>
    /// The paired and triple modes use the same scheme on more axes; any axis not followed keeps
    /// the transform's current value.
    /// </summary>
    protected Vector3 FollowXY()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.x = Mathf.SmoothDamp(kTransform.position.x, kTargetToFollow.position.x + kOffset.x, ref kVelocity.x, kSmoothingTime);
            kPosition3D.y = Mathf.SmoothDamp(kTransform.position.y, kTargetToFollow.position.y + kOffset.y, ref kVelocity.y, kSmoothingTime);

        }
        else
        {
            kPosition3D.x = kTargetToFollow.position.x + kOffset.x;
            kPosition3D.y = kTargetToFollow.position.y + kOffset.y;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kPosition3D.x, kPosition3D.y, kTransform.position.z), Time.time);


    }

    protected Vector3 FollowXZ()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.x = Mathf.SmoothDamp(kTransform.position.x, kTargetToFollow.position.x + kOffset.x, ref kVelocity.x, kSmoothingTime);
            kPosition3D.z = Mathf.SmoothDamp(kTransform.position.z, kTargetToFollow.position.z + kOffset.z, ref kVelocity.z, kSmoothingTime);

        }
        else
        {
            kPosition3D.x = kTargetToFollow.position.x + kOffset.x;
            kPosition3D.z = kTargetToFollow.position.z + kOffset.z;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kPosition3D.x, kTransform.position.y, kPosition3D.z), Time.time);
    }

    protected Vector3 FollowYZ()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.y = Mathf.SmoothDamp(kTransform.position.y, kTargetToFollow.position.y + kOffset.y, ref kVelocity.y, kSmoothingTime);
            kPosition3D.z = Mathf.SmoothDamp(kTransform.position.z, kTargetToFollow.position.z + kOffset.z, ref kVelocity.z, kSmoothingTime);

        }
        else
        {
            kPosition3D.y = kTargetToFollow.position.y + kOffset.y;
            kPosition3D.z = kTargetToFollow.position.z + kOffset.z;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kTransform.position.x, kPosition3D.y, kPosition3D.z), Time.time);
    }

    protected Vector3 FollowXYZ()
    {
        if (kUseSmoothFollow)
        {
            kPosition3D.x = Mathf.SmoothDamp(kTransform.position.x, kTargetToFollow.position.x + kOffset.x, ref kVelocity.x, kSmoothingTime);
            kPosition3D.y = Mathf.SmoothDamp(kTransform.position.y, kTargetToFollow.position.y + kOffset.y, ref kVelocity.y, kSmoothingTime);
            kPosition3D.z = Mathf.SmoothDamp(kTransform.position.z, kTargetToFollow.position.z + kOffset.z, ref kVelocity.z, kSmoothingTime);

        }
        else
        {
            kPosition3D.x = kTargetToFollow.position.x + kOffset.x;
            kPosition3D.y = kTargetToFollow.position.y + kOffset.y;
            kPosition3D.z = kTargetToFollow.position.z + kOffset.z;
        }
        return Vector3.Slerp(kTransform.position, new Vector3(kPosition3D.x, kPosition3D.y, kPosition3D.z), Time.time);
    }
    #endregion

    #region LateUpdate

    public override void OnLateUpdate()
    {
        if (kEnabled)
        {

        }
    }

    #endregion

    #region HelperInteface

    public override void OnEnd()
    {

    }

    #endregion
}
