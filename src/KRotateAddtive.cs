/*
 * Repeatedly adds kRotationToAdded, in Euler degrees, to the current rotation. Each step blends
 * over kDuration seconds and is followed by a kWaitTime pause. A single timer t serves both
 * phases, with kIsWait choosing the phase. The virtual OnStart runs when a wait ends and OnStop
 * when a step finishes; when kWaitOnStart is false, the first step begins without an OnStart call.
 */
using UnityEngine;

public class KRotateAddtive : MonoBehaviour
{
    public Vector3 kRotationToAdded = Vector3.zero;

    public float kWaitTime;
    public bool kWaitOnStart;

    private float t;

    private Transform kTransform;

    private bool kIsWait;

    public float kDuration = 1.0f;
    public float kTolarance;

    private Quaternion kRotation = Quaternion.identity;

    private Quaternion kTargetRotation = Quaternion.identity;

    private float kTime = 1.0f;


    #region Unitybehaviour

    protected virtual void Awake()
    {
        kTransform = transform;
        t = 0.0f;
        kIsWait = false;
    }

    protected virtual void Start()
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
        kRotation = kTransform.rotation;
        // Target = current Euler angles + the addition. Adding (0,0,90) from identity gives
        // targets of 90, 180 and so on around z.
        kTargetRotation = Quaternion.Euler(kRotationToAdded + kRotation.eulerAngles);
    }

    protected virtual void Update()
    {
        t += Time.deltaTime / kTime;

        if (kIsWait)
        {
            if (t >= 1.0f)
            {
                t = 0.0f;
                kTime = kDuration;
                kIsWait = false;
                OnStart();
            }
        }
        else
        {
            if (t >= 0 && t < 1.0f)
            {
                // Quaternion.Lerp takes the shortest path, so an addition above 180 degrees on one
                // axis turns the other way; adding 270 about z looks like -90.
                kTransform.rotation = Quaternion.Lerp(kRotation, kTargetRotation, t);
            }
            else if (t >= 1.0f)
            {
                kTransform.rotation = kTargetRotation;

                // Rebase on the reached rotation so each step adds to where the last one ended.
                kRotation = kTransform.rotation;
                kTargetRotation = Quaternion.Euler(kRotationToAdded + kRotation.eulerAngles);
                t = 0.0f;
                kTime = kWaitTime;
                kIsWait = true;

                OnStop();
            }
        }
    }

    protected virtual void OnStart()
    {

    }

    protected virtual void OnStop()
    {

    }
    #endregion
}
