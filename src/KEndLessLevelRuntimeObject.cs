/*
 * Carries one placed platform sample: its sample bank entry, its width, its container and the
 * pooled instances spawned for it. Create spawns and activates those instances under a slot
 * container. When Update finds the sample out of view, it hands a copy of itself to kOnRemove.
 * Being a struct, it is copied on every assignment or argument, so the manager's slot array and
 * each callback argument hold separate values.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;

public struct KEndLessLevelRuntimeObject
{
    /// <summary>
    /// kIsEmpty is false here, which the manager reads as nothing to place or check.
    /// </summary>
    public static KEndLessLevelRuntimeObject Empty
    {
        get
        {
            KEndLessLevelRuntimeObject rlevelobj = new KEndLessLevelRuntimeObject();
            rlevelobj.kEndLessSampleBankIndex = -1;
            rlevelobj.kPlatformWidth = 32;
            rlevelobj.kPoolObject = null;
            rlevelobj.kOnRemove = null;
            rlevelobj.kCreatedPlatformSample = null;
            rlevelobj.kTransform = null;
            rlevelobj.kParentIndex = -1;
            rlevelobj.kIsEmpty = false;
            return rlevelobj;
        }
    }

    /// <summary>
    /// kIsEmpty is true here and marks a real sample; bank index and width stay 0 until the caller
    /// fills them.
    /// </summary>
    public static KEndLessLevelRuntimeObject NonEmpty
    {
        get
        {
            KEndLessLevelRuntimeObject rlevelobj = new KEndLessLevelRuntimeObject();
            rlevelobj.kPoolObject = null;
            rlevelobj.kIsEmpty = true;
            return rlevelobj;
        }
    }

    public int kEndLessSampleBankIndex; // you can make the following use this as objectid from pools
    public float kPlatformWidth;
    public KEndLessLevelObjectOnRemove kOnRemove;
    public KEndLessLevelObjectOnEmptyObjectSpawn kOnPowerSpawn;
    public Transform kTransform;
    public int kParentIndex;
    public bool kIsEmpty;

    public KEndLessLevelSpawnSample[] kPoolObject;

    private GameObject kCreatedPlatformSample;

    public void Create(KEndLessLevelSampleBank bank,Transform parent,int parentindex)
    {
        this.kParentIndex = parentindex;
        kCreatedPlatformSample = parent.gameObject;
        kTransform = kCreatedPlatformSample.transform;
        // Needs kEndLessSampleBankIndex set beforehand; Create itself only records the slot and
        // container.
        kPoolObject = bank.SpawnSample(kEndLessSampleBankIndex,kCreatedPlatformSample.transform);
        Activate();
    }

    public void Update(Camera camera,KEnumEndLessAxis axis = KEnumEndLessAxis.K_X)
    {
        if(kCreatedPlatformSample != null && camera != null 
            && kTransform != null)
        {
            if (axis == KEnumEndLessAxis.K_X)
            {
                // Uses the far edge, centre plus half width: with x 5 and width 32 the edge is at
                // 21, and removal happens once that point's viewport x drops below 0, past the
                // left side of the view.
                float xvfp = kTransform.position.x + kPlatformWidth/2;


                Vector3 xviewportpos = camera.
                    WorldToViewportPoint(new Vector3(xvfp , kTransform.position.y,
                    kTransform.position.z));

                if (xviewportpos.x < 0.0f && kOnRemove != null)
                {
                    kOnRemove(this);
                }
            }
            else if (axis == KEnumEndLessAxis.K_Y)
            {
                // The same test on Y: the top edge has gone below the bottom of the view.
                float yvfp = kTransform.position.y + kPlatformWidth / 2;

                Vector3 yviewportpos = camera.
                    WorldToViewportPoint(new Vector3(kTransform.position.x,
                    yvfp,
                    kTransform.position.z));

                if (yviewportpos.y < 0.0f && kOnRemove != null)
                {
                    kOnRemove(this);
                }
            }
            else if (axis == KEnumEndLessAxis.K_Z)
            {
                // On Z, viewport z is the depth in front of the camera, so a negative value puts
                // the far edge behind it.
                float zvfp = kTransform.position.z + kPlatformWidth / 2;

                Vector3 zviewportpos = camera.
                   WorldToViewportPoint(new Vector3(kTransform.position.x,
                   kTransform.position.y,
                   zvfp));

                if (zviewportpos.z < 0.0f && kOnRemove != null)
                {
                    kOnRemove(this);
                }
            }
        }
    }

    public void Destroy()
    {
        // Only a value that went through Create is cleared; a value never created is left as it
        // is.
        if (kCreatedPlatformSample != null)
        {
            this.kEndLessSampleBankIndex = -1;
            this.kParentIndex = -1;
            // Deactivate runs before kPoolObject is cleared, since it needs the array to reach the
            // instances.
            Deactivate();
            kTransform = null;
            kOnRemove = null;
            kPoolObject = null;
            kIsEmpty = false;
        }

        GC.Collect();
    }

    private void Deactivate()
    {
        if (kPoolObject != null)
        {
            for (int i = 0; i < kPoolObject.Length; i++)
            {
                if (kPoolObject[i].kPoolInstance != null)
                {
                    kPoolObject[i].kPoolInstance.DeActive();
                }
            }
        }
    }

    private void Activate()
    {
        if (kPoolObject != null)
        {
            for (int i = 0; i < kPoolObject.Length; i++)
            {
                if (kPoolObject[i].kPoolInstance != null)
                {
                    kPoolObject[i].kPoolInstance.Active();
                }
            }
        }
    }
}
