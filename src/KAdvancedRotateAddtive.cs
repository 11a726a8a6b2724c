/*
 * Rotates the object through a list of absolute Euler angles, moving forward to the last entry and
 * then back to the first, with a pause after each move. A single timer t drives both phases, and
 * kIsWait says which one is running. Each phase divides elapsed time by its own length (kWaitTime
 * or kDuration), so t always runs from 0 to 1. Start snaps the object to the first angle and
 * targets the second, so the list needs at least two entries.
 */
using UnityEngine;

public class KAdvancedRotateAddtive : MonoBehaviour
{
    public Vector3[] kRotationAngles;
    public float kWaitTime;
    public bool kWaitOnStart;

    private float t;

    private Transform kTransform;

    private bool kIsWait;

    /// <summary>
    /// Index in kRotationAngles of the angle being rotated toward. kDirectionOfRotation (+1 or -1)
    /// is added to it after each move.
    /// </summary>
    private int kRotationCount;

    public float kDuration = 1.0f;
    public float kTolarance;

    /// <summary>
    /// Rotation at the start of the current move. Lerp blends from this fixed value rather than
    /// from the live rotation, so the move is linear in t.
    /// </summary>
    private Quaternion kRotation = Quaternion.identity;

    private Quaternion kTargetRotation = Quaternion.identity;

    private float kTime = 1.0f;

    private int kDirectionOfRotation = 1;

    private Vector3 kRotationToAdded = Vector3.zero;
    #region Unitybehaviour

    void Awake()
    {
        kTransform = transform;
        t = 0.0f;
        kIsWait = false;
    }

    void Start()
    {
        t = 0.0f;
        if (kWaitOnStart)
        {
            kTime = kWaitTime;
            kIsWait = true;
        }
        else
        {
            kTime = kDuration;
            kIsWait = false;
        }

        kRotationCount = 1;


        kRotation = kTransform.rotation = Quaternion.Euler(kRotationAngles[0]);

        kRotationToAdded = kRotationAngles[kRotationCount];
        kTargetRotation = Quaternion.Euler(kRotationToAdded);
    }

    void Update()
    {
        // t advances by the frame's share of the current phase. For example, with kTime 2 at 60
        // fps it grows by about 0.0083 per frame and reaches 1 after two seconds.
        t += Time.deltaTime / kTime;

        if (kIsWait)
        {
            if (t >= 1.0f)
            {
                t = 0.0f;
                kTime = kDuration;
                kIsWait = false;
            }
        }
        else
        {
            if (t >= 0 && t < 1.0f)
            {
                kTransform.rotation = Quaternion.Lerp(kRotation, kTargetRotation, t);
            }
            else if (t >= 1.0f)
            {
                kTransform.rotation = kTargetRotation;

                kRotation = kTransform.rotation;

                // The index bounces between the ends. With three angles, the targets run 1, 2, 1,
                // 0, 1, 2 and so on: after index 2, the count becomes 3, which is out of range, so
                // it drops to 1 and the direction becomes -1.
                kRotationCount += kDirectionOfRotation;

                if (kRotationCount <= 0)
                {
                    kRotationCount = 0;
                    kDirectionOfRotation = 1;
                }

                if (kRotationCount >= kRotationAngles.Length)
                {
                    kRotationCount = kRotationAngles.Length - 2;
                    kDirectionOfRotation = -1;
                    // With exactly two angles, Length - 2 is 0, so the direction flips straight
                    // back to +1 and the targets alternate 0, 1, 0.
                    if (kRotationCount <= 0)
                    {
                        kRotationCount = 0;
                        kDirectionOfRotation = 1;
                    }
                }


                kRotationToAdded = kRotationAngles[kRotationCount];
                kTargetRotation = Quaternion.Euler(kRotationToAdded);
                t = 0.0f;
                // Each completed move starts a wait of kWaitTime before the next one.
                kTime = kWaitTime;
                kIsWait = true;
            }
        }
    }
    #endregion
}
