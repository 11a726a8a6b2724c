/*
 * Moves the camera each frame so it follows a target entity inside a level grid area, handing
 * dead-zone tracking and clamping to a KCameraFollowBound. OnCreate needs kLevelBound and
 * kTargetToFollow already assigned: it sets up the bound from the target, subscribes to the grid's
 * change event and seeds the level Y values. OnUpdate computes X, then Y, relative to the grid
 * transform's position. It stores both back into the bound's position, so the next frame eases on
 * from there, and places the camera at the bound's depth.
 */
using UnityEngine;

public sealed class KCameraBoundFollow : KCameraBaseBehaviour
{
    public KCameraGrid kLevelBound;
    public KCameraFollowBound kBoundDetails = new KCameraFollowBound();
    public TalreLorEntity kTargetToFollow;
    public float kSmoothingFactor = 1.0f;
    public float kLevelGridSpeed = 0;

    private Transform kLevelBoundTransform;
    private float kLevelPosY;
    private float kPreviousLevelPosY;

    public override void OnCreate()
    {
        base.OnCreate();
        kBoundDetails.Init(kTargetToFollow);
        kLevelBound.kGridChangeEvent += ChangeInGridEventDelegate;
        kLevelPosY = kPreviousLevelPosY = kLevelBound.GetY(kTargetToFollow.kPosition);
        kLevelBoundTransform = kLevelBound.transform;
    }

    public override void OnStart()
    {
    }

    public override void OnUpdate()
    {
        if (kEnabled)
        {
            kBoundDetails.kPosition.x = kBoundDetails.CalculateX(kCamera.kCameraWidthInWorldUnit, kLevelBound.kWidthOfTheGridArea, kSmoothingFactor, kLevelBoundTransform.position.x);

            // Moves kLevelPosY toward the Y value last reported by the grid change event, by at
            // most kLevelGridSpeed units per second.
            kLevelPosY = Mathf.MoveTowards(kLevelPosY, kPreviousLevelPosY, kLevelGridSpeed * Time.deltaTime);
            kBoundDetails.kPosition.y = kBoundDetails.CalculateY(kCamera.kCameraHeightInWorldUnit,
                kLevelBound.kHeightOfTheGridArea, kSmoothingFactor, kLevelBoundTransform.position.y);

            kTransform.position = new Vector3(kBoundDetails.kPosition.x, kBoundDetails.kPosition.y, kBoundDetails.kDepth);
        }
        // Runs whether or not the camera is enabled, and after the camera has been placed for this
        // frame.
        kLevelBound.CheckEvent(kTargetToFollow.kPosition);
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawWireCube(new Vector3(kBoundDetails.kVirtualBoundPosition.x, kBoundDetails.kVirtualBoundPosition.y, kBoundDetails.kDepth), new Vector3(kBoundDetails.kVirtualBoundSize.x, kBoundDetails.kVirtualBoundSize.y, kBoundDetails.kDepth));
    }

    /// <summary>
    /// Handler for the grid change event; only y is kept, as the value kLevelPosY moves toward.
    /// </summary>
    public void ChangeInGridEventDelegate(float x, float y)
    {
        kPreviousLevelPosY = kLevelPosY;
        kPreviousLevelPosY = y;
    }

    public override void OnLateUpdate()
    {
        if (kEnabled)
        {

        }
    }
    public override void OnEnd()
    {
    }
}
