/*
 * Rotates between two Euler angles over kDuration seconds, and with kIsLoop swaps the ends and
 * repeats. Waits are stored as a negative t, and t is advanced in units of kDuration, so a wait
 * really lasts kWaitTime × kDuration seconds. For example, kWaitTime 2 and kDuration 0.5 give a 1
 * second pause.
 */
using UnityEngine;

public class KAdvancedRotateGameObject : MonoBehaviour
{
    public bool kIsWaitOnStart;
    public float kWaitTime;
    public bool kIsLoop;

    private float t;

    public Vector3 kMinimumAngle = Vector3.zero;
    public Vector3 kMaximumdAngle = Vector3.zero;

    private Transform kTransform;

    public float kDuration = 1.0f;

    private Quaternion kStartRotation = Quaternion.identity;

    private Quaternion kEndRotation = Quaternion.identity;

    #region UnityInherited
    void Awake()
    {
        kTransform = transform;
        t = 0.0f;
    }

    void Start()
    {
        kStartRotation = Quaternion.Euler(kMinimumAngle);
        kEndRotation = Quaternion.Euler(kMaximumdAngle);

        if (kIsWaitOnStart)
        {
            t = -kWaitTime;
        }
    }

    void Update()
    {
        t += Time.deltaTime / kDuration;
        if (t >= 0 && t <= 1.0f)
        {
            kTransform.rotation = Quaternion.Lerp(kStartRotation, kEndRotation, t);
        }
        else if (t > 1.0f && kIsLoop)
        {
            kTransform.rotation = kEndRotation;
            // Swap the ends so the next pass plays in reverse.
            Quaternion r = kStartRotation;
            kStartRotation = kEndRotation;
            kEndRotation = r;

            t = -kWaitTime;
        }
    }
    #endregion

}
