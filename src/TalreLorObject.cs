/*
 * Caches every GameObject in its hierarchy at Awake. The kActive setter then switches all of them
 * on or off together through SetActiveRecursively.
 */
using UnityEngine;


public abstract class TalreLorObject : MonoBehaviour
{
    


    private GameObject[] kChildGameObjects;

    public bool kActive
    {
        get { return kPrivateActive; }
        set
        {
            // The value is stored even when SetActiveRecursively returns early.
            kPrivateActive = value;
            if (kPrivateActive)
            {
                SetActiveRecursively(true);
            }
            else
            {
                SetActiveRecursively(false);
            }
        }
    }

    private bool kPrivateActive;
    private GameObject kThisGameObject;
    #region unityinherited

    public virtual void Awake()
    {
        InitPlatformLevelObject();
    }

    private void InitPlatformLevelObject()
    {
        // The result includes this object's own transform and, by default, only active children.
        // Children added or activated later are not in the cache.
        Transform[] childrens = gameObject.GetComponentsInChildren<Transform>();

        kChildGameObjects = new GameObject[childrens.Length];

        for (int i = 0; i < kChildGameObjects.Length; ++i)
        {
            kChildGameObjects[i] = childrens[i].gameObject;
        }

    }



    public void SetActiveRecursively(bool active)
    {
        // Does nothing before Awake has built the list, or when this object's active state already
        // matches.
        if (kChildGameObjects != null && gameObject.active != active)
        {
            gameObject.active = active;
            for (int i = 0; i < kChildGameObjects.Length; i++)
            {
                kChildGameObjects[i].active = active;
            }
        }
    }
    #endregion
}
