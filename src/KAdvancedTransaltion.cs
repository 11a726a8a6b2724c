/*
 * Moves the object along a path of waypoint transforms, running one coroutine per segment with
 * each waypoint's own duration and wait time. Awake links the array into a circular list through
 * kNext and kPrev. Start snaps the object to the first waypoint and calls Play after
 * kWaitDuration. Each finished segment calls OnComplete, which advances kTranslateObject, fires
 * virtual reach callbacks for subclasses, and starts the next segment unless kStopCorotines is
 * set. Non-looping runs end at the last waypoint; looping runs go back and forth between the ends.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Serializable so the waypoint array can be edited in the inspector.
/// </summary>
[System.Serializable()]
public class KTraslateGameObjectInfo
{
    public Transform kTransform;
    public float kDuration = 1.0f;
    public float kWaitTime;

    /// <summary>
    /// InitTranslateList fills these links at runtime, so they are hidden from the inspector.
    /// </summary>
    [HideInInspector]
    public KTraslateGameObjectInfo kNext;
    [HideInInspector]
    public KTraslateGameObjectInfo kPrev;
}

public class KAdvancedTranslateGameObject : MonoBehaviour
{
    public KTraslateGameObjectInfo[] kTranslateObjectList;

    protected KTraslateGameObjectInfo kTranslateObject;
    protected Transform kTransform;

    public float kDuration = 1.0f;
    public float kWaitDuration;

    public bool kIsLoop;

    private int kIndexOfTranslate;

    protected bool kStopCorotines;

    private int kDirectionOfMotion = 1;

    private int kLastIndex = -1;

    protected bool kIsPlaying;


    #region unitybehaviour

    protected virtual void Awake()
    {
        kStopCorotines = false;
        kTransform = transform;
        InitTranslateList();
    }

    protected virtual void Start()
    {

        GoToStart();

        // Invoke looks the method up by its string name, so renaming Play stops playback without
        // any compile error.
        Invoke("Play", kWaitDuration);
    }

    protected virtual void Play()
    {
        kIsPlaying = true;
        kStopCorotines = false;
        // Relies on GoToStart having set kTranslateObject; the first segment runs from waypoint 0
        // to its kNext.
        StartCoroutine(MoveToPosition(kTranslateObject.kTransform.position, kTranslateObject.kNext.kTransform.position, kTranslateObject.kDuration, kTranslateObject.kWaitTime));
    }

    #endregion

    #region Translation

    protected virtual void GoToAndStopOnStartPoint()
    {

    }

    protected virtual void GoToAndStopOnEndPoint()
    {

    }

    protected virtual void GoToStart()
    {
        kTranslateObject = kTranslateObjectList[0];
        kTransform.position = kTranslateObject.kTransform.position;
    }

    protected virtual void GoToEnd()
    {

        kTranslateObject = kTranslateObjectList[kTranslateObjectList.Length - 1];
        kTransform.position = kTranslateObject.kTransform.position;
    }

    #endregion

    #region InitLoop

    protected void InitTranslateList()
    {

        // Links wrap around. With three entries, element 2's next is element 0 and element 0's
        // prev is element 2. A single entry links to itself both ways.
        for (int i = 0; i <= kTranslateObjectList.Length - 1; i++)
        {

            int index = i + 1;
            int indexprev = i - 1;
            if (index >= kTranslateObjectList.Length)
            {
                index = 0;
            }
            if (indexprev < 0)
            {
                indexprev = kTranslateObjectList.Length - 1;
            }

            kTranslateObjectList[i].kNext = kTranslateObjectList[index];
            kTranslateObjectList[i].kPrev = kTranslateObjectList[indexprev];

        }
    }

    /// <summary>
    /// The last step usually overshoots t past 1. Vector3.Lerp clamps t, so the object lands
    /// exactly on end before OnComplete chains the next segment.
    /// </summary>
    protected IEnumerator MoveToPosition(Vector3 start, Vector3 end, float timeToMove, float waittime)
    {
        // A wait of zero skips the yield, so movement starts on the same frame.
        if (waittime != 0)
        {
            yield return new WaitForSeconds(waittime);
        }
        var t = 0f;
        while (t < 1f)
        {
            t += Time.deltaTime / timeToMove;
            kTransform.position = Vector3.Lerp(start, end, t);
            yield return null;
        }
        OnComplete();
    }

    #endregion

    #region TranslateCallbacks

    public virtual void OnReachStart()
    {

    }

    public virtual void OnReachPoint(KTraslateGameObjectInfo transobject)
    {

    }

    public virtual void OnReachEnd()
    {

    }

    #endregion

    #region CallBack

    protected virtual void OnComplete()
    {

        if (kIsLoop)
        {
            if (kDirectionOfMotion == 1)
            {
                // Forward step: the reached waypoint becomes current, and the next segment runs
                // from it to its kNext.
                kTranslateObject = kTranslateObject.kNext;

                OnReachPoint(kTranslateObject);

                if (kTranslateObject == kTranslateObjectList[0])
                {
                    OnReachStart();
                }

                if (kTranslateObject == kTranslateObjectList[kTranslateObjectList.Length - 1])
                {
                    OnReachEnd();
                }

                if (!kStopCorotines)
                {
                    StartCoroutine(MoveToPosition(kTranslateObject.kTransform.position, kTranslateObject.kNext.kTransform.position, kTranslateObject.kDuration, kTranslateObject.kWaitTime));
                }
                // When the segment just started heads into the last waypoint, the direction flips
                // and kTranslateObject is set to the last waypoint ahead of time, so the next
                // OnComplete starts the return trip from there.
                if (kTranslateObject.kNext == kTranslateObjectList[kTranslateObjectList.Length - 1])
                {
                    kDirectionOfMotion = -1;
                    kTranslateObject = kTranslateObjectList[kTranslateObjectList.Length - 1];
                }
            }
            else
            {
                // In this branch kTranslateObject is the waypoint just reached. The segment runs
                // toward kPrev, and OnReachPoint then reports that destination as the segment
                // begins.
                if (kTranslateObject == kTranslateObjectList[kTranslateObjectList.Length - 1])
                {
                    OnReachEnd();
                }

                if (!kStopCorotines)
                {
                    StartCoroutine(MoveToPosition(kTranslateObject.kTransform.position, kTranslateObject.kPrev.kTransform.position, kTranslateObject.kDuration, kTranslateObject.kWaitTime));
                }

                if (kTranslateObject.kPrev == kTranslateObjectList[0])
                {
                    kDirectionOfMotion = 1;
                    kTranslateObject = kTranslateObjectList[0];
                }
                kTranslateObject = kTranslateObject.kPrev;
                OnReachPoint(kTranslateObject);
            }
        }
        else
        {
            kTranslateObject = kTranslateObject.kNext;
            OnReachPoint(kTranslateObject);


            // Stopping also routes to the else branch, so kStopCorotines reports OnReachEnd and
            // clears kIsPlaying even away from the last waypoint.
            if (kTranslateObject != kTranslateObjectList[kTranslateObjectList.Length - 1] && !kStopCorotines)
            {
                StartCoroutine(MoveToPosition(kTranslateObject.kTransform.position, kTranslateObject.kNext.kTransform.position, kTranslateObject.kDuration, kTranslateObject.kWaitTime));
            }
            else
            {
                OnReachEnd();
                kIsPlaying = false;
            }
        }

    }
    #endregion

}
