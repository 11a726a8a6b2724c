/*
 * Base for camera behaviours: OnCreate caches the Transform and the KCamera component on the same
 * object for subclasses.
 */
using UnityEngine;

public abstract class KCameraBaseBehaviour : KBaseBehaviour
{
    protected Transform kTransform;
    protected KCamera kCamera;
    protected Vector3 kVelocity = Vector3.zero;

    public override void OnCreate()
    {
        kTransform = transform;
        kCamera = GetComponent<KCamera>();
    }

}
