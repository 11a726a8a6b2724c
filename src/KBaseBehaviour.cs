/*
 * Abstract lifecycle contract for behaviours that a driver component calls, plus a kEnabled flag.
 */
using UnityEngine;

public abstract class KBaseBehaviour : MonoBehaviour
{
    public bool kEnabled;

    public abstract void OnCreate();

    public abstract void OnStart();

    public abstract void OnEnd();

    public abstract void OnUpdate();

    public abstract void OnLateUpdate();

}
