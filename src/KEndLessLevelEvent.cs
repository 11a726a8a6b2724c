/*
 * Holds a KEndLessLevelManager and offers OnGameStart, OnStageStart and OnStageObjectRemove hooks
 * for subclasses to override. Each hook does nothing by default.
 */
using UnityEngine;

public abstract class KEndLessLevelEvent : MonoBehaviour
{
    protected KEndLessLevelManager kEndLessLevelManager;
    public virtual void Awake()
    {
        kEndLessLevelManager = GetComponent<KEndLessLevelManager>();
        // Falls back to searching the whole scene when this GameObject has no manager of its own.
        if (kEndLessLevelManager == null)
        {
            kEndLessLevelManager = FindObjectOfType(typeof(KEndLessLevelManager)) as KEndLessLevelManager;
        }
    }
    #region KFunction
	public virtual void OnGameStart ()
	{
	}
    public virtual void OnStageStart()
    {
    }
    public virtual void OnStageObjectRemove()
    {
    }

    #endregion
}
