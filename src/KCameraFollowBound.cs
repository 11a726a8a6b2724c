/*
 * Follows a target with a dead-zone box, the virtual bound. When the target leaves the box, the
 * box shifts just far enough to hold it again, and the camera coordinate eases toward the box
 * centre minus kCameraOffset. Each Calculate method returns the eased value clamped so the
 * camera's half-extent stays inside the level. The caller must write that value back into
 * kPosition, which the methods read but never write.
 */
using UnityEngine;

[System.Serializable]
public class KCameraFollowBound
{
    [HideInInspector]
    public Vector2 kVirtualBoundPosition = Vector2.zero;
    public Vector2 kVirtualBoundSize = Vector2.one;
    public float kDepth;
    public Vector2 kCameraOffset = Vector2.zero;
    [HideInInspector]
    public Vector2 kPosition = Vector2.zero;
    private TalreLorEntity kTarget;
    public void Init(TalreLorEntity target)
    {
        // Only the first target passed in is kept; later calls reuse it but still reset the
        // position and the box.
        if (kTarget == null)
        {
            kTarget = target;
        }
        // Starts the camera on the target's offset bound point minus the camera offset, and
        // centres the box on the raw target position.
        kPosition.x = kTarget.kPosition.x + kTarget.kBoundOfEntity.kOffsetX - kCameraOffset.x;
        kPosition.y = kTarget.kPosition.y + kTarget.kBoundOfEntity.kOffsetY - kCameraOffset.y;
        kVirtualBoundPosition.x = kTarget.kPosition.x;
        kVirtualBoundPosition.y = kTarget.kPosition.y;
    }

    public float CalculateX(float camwidth, float levelwidth, float smoothfactor, float x = 0)
    {
        float targetposx = kTarget.kPosition.x + kTarget.kBoundOfEntity.kOffsetX;
        float targetwidth = kTarget.kBoundOfEntity.kWidth;
        // The full kWidth is used on each side, against half the box size. Example: box centre 0,
        // size 4, target 3, width 0.5: 3.5 > 2, so the centre moves to 1.5.
        if (targetposx - targetwidth < kVirtualBoundPosition.x - kVirtualBoundSize.x / 2)
        {
            kVirtualBoundPosition.x = targetposx - targetwidth + kVirtualBoundSize.x / 2;
        }
        else if (targetposx + targetwidth > kVirtualBoundPosition.x + kVirtualBoundSize.x / 2)
        {
            kVirtualBoundPosition.x = targetposx + targetwidth - kVirtualBoundSize.x / 2;
        }

        // Moves by the fraction deltaTime × smoothfactor of the gap toward the box centre minus
        // the offset. Position 10, box 14, offset 0, dt 0.02 and factor 5 give 10.4, which is then
        // clamped to [x + camwidth/2, x + levelwidth − camwidth/2].
        return Mathf.Clamp(kPosition.x - (kPosition.x - kVirtualBoundPosition.x + kCameraOffset.x) * Time.deltaTime * smoothfactor, x + camwidth / 2, x + levelwidth - camwidth / 2);
    }

    public float CalculateY(float camheight, float levelheight, float smoothfactor, float y = 0)
    {
        float targetposy = kTarget.kPosition.y + kTarget.kBoundOfEntity.kOffsetY;
        float targetheight = kTarget.kBoundOfEntity.kHeight;
        // The vertical test uses only the target point and not its height, so the box edge moves
        // onto the point itself.
        if (targetposy < kVirtualBoundPosition.y - kVirtualBoundSize.y / 2)
        {
            kVirtualBoundPosition.y = targetposy + kVirtualBoundSize.y / 2;
        }
        else if (targetposy > kVirtualBoundPosition.y + kVirtualBoundSize.y / 2)
        {
            kVirtualBoundPosition.y = targetposy - kVirtualBoundSize.y / 2;
        }

        return Mathf.Clamp(kPosition.y - (kPosition.y - kVirtualBoundPosition.y + kCameraOffset.y) * Time.deltaTime * smoothfactor, y + camheight / 2, y + levelheight - camheight / 2);
    }
}
