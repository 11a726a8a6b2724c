/*
 * Drives an endless run of platforms along one axis, using a fixed ring of kStartSampleCount
 * slots, each a container GameObject holding one runtime sample. Start sorts the configured levels
 * by difficulty, picks a level of the starting difficulty and lays out the first samples end to
 * end. Once a second, CheckLevelBounds asks each filled slot whether it has left the camera view.
 * A sample that has left calls back OnEndLessLevelObjectRemove, which frees its slot and places a
 * newly generated sample after the newest one. Update raises the difficulty on a timer, and group
 * or time changes swap in a random level of the current difficulty.
 */
using UnityEngine;
using System.Collections.Generic;

public class KEndLessLevelManager : MonoBehaviour
{
    public KEnumEndLessAxis kDirectionOfLevelGeneration = KEnumEndLessAxis.K_X;
    public Transform kLevelStartPoint;
    public Camera kCameraOfTheLevel;
    public KEnumEndLessLevelType kEndLessLevelGanerationType = KEnumEndLessLevelType.K_ENDLESS_EASY;
    public float kPlatformStartOffSet;
    public float kPlatformEndOffSet;

    public KEndLessLevelSampleBank kSamplesBank;

    [HideInInspector]
    public List<KEndLessLevel> kEndLessLevels = new List<KEndLessLevel>();
    private List<KEndLessLevelObject> kGeneratedPlatformSamples
        = new List<KEndLessLevelObject>();

    /// <summary>
    /// Running cursor along the generation axis: after each sample it sits past that sample by the
    /// gap plus both offsets.
    /// </summary>
    private Vector3 kNextGeneratedLevelPosition = Vector3.zero;
    /// <summary>
    /// Fallback duration range for GetLevelTime when no level of the new difficulty exists.
    /// </summary>
    private float kMaxTimeToChangeLevelGenerationType = 40.0f;
    private float kMinTimeToChangeLevelGenerationType = 30.0f;

    private KEndLessLevel kCurrentEndLessLevel;

    /// <summary>
    /// Seconds spent at the current difficulty, set back to 0 at each step up.
    /// </summary>
    protected float kTimeOfEndLessLevel = 0.0f;
    protected float kLevelTimeToChangeLevelGenerationType = 0;


    private bool kSpawnPowerElement = true;
    private float kMaxSpawnPowerTime = 30.0f;

    public KEndLessLevelObjectOnRemove kEndLessLevelObjectOnRemove;

    public KEndLessLevelObjectOnEmptyObjectSpawn kPowerObjectSpawn;

    public int kStartSampleCount = 5;

    public KEndLessLevelGroupFinished kEndLessLevelGroupFinished;


    /// <summary>
    /// Slot containers reused for the whole run; a replacement sample goes into the container of
    /// the sample it replaces.
    /// </summary>
    private GameObject[] kContainerGameObject;

    /// <summary>
    /// Runtime samples by slot, parallel to kContainerGameObject; each placed sample's kParentIndex
    /// is its slot index.
    /// </summary>
    private KEndLessLevelRuntimeObject[] kContainerEndLessLevelObject;

    /// <summary>
    /// The most recently placed sample; its width sets the spacing of the next one.
    /// </summary>
    private KEndLessLevelRuntimeObject PrevoiusNewEndLessLevelObject;

    /// <summary>
    /// Width of the first placed sample, -1 until Start places it.
    /// </summary>
    private float kFirstStageWidth = -1;

    /// <summary>
    /// Filled once in InitEndLessLevelAsPerLevelType; an array stays empty when no level of that
    /// type is configured.
    /// </summary>
    private KEndLessLevel[] kEasyLevels = new KEndLessLevel[0];
    private KEndLessLevel[] kMediumLevels = new KEndLessLevel[0];
    private KEndLessLevel[] kHardLevels = new KEndLessLevel[0];
    private KEndLessLevel[] kVeryHardLevels = new KEndLessLevel[0];

    private float kSpawnPowerTimer = 0.0f;

    private KEndLessLevelEvent kEvent;

    private KCamera kCameraComponent;

    public virtual void Awake()
    {
        // Any KEndLessLevelEvent on this object or a child is used; otherwise a
        // KDefaultEndLessLevelEvent is added to this object.
        kEvent = GetComponentInChildren<KEndLessLevelEvent>();
        if (kEvent == null)
        {
            kEvent = gameObject.AddComponent<KDefaultEndLessLevelEvent>();
        }
        // Requires kCameraOfTheLevel to be assigned; its KCamera supplies the camera height used
        // to place the first sample.
        kCameraComponent = kCameraOfTheLevel.GetComponent<KCamera>();
    }

    public virtual void Start ()
    {
        // The delegates are built once here and shared by every level and sample, so all callbacks
        // reach this instance.
        kEndLessLevelObjectOnRemove = OnEndLessLevelObjectRemove;
        kEndLessLevelGroupFinished = OnEndLessLevelGroupFinished;
        kPowerObjectSpawn = OnPowerObjectSpawned;

        for (int i = 0; i < kEndLessLevels.Count; i++)
        {
            // OnCreate builds each level's group-finished delegate; without it, the level's groups
            // would get a null callback and the level would never move to another group.
            kEndLessLevels[i].OnCreate();
        }

        InitEndLessLevelAsPerLevelType();

        if (kLevelStartPoint == null)
        {
            kLevelStartPoint = transform;
        }

        kNextGeneratedLevelPosition = kLevelStartPoint.position;

        // At least one level of the starting difficulty must be configured, since a null level
        // fails on the next line.
        kCurrentEndLessLevel = GetEndLessLevel(kEndLessLevelGanerationType);
        kLevelTimeToChangeLevelGenerationType = kCurrentEndLessLevel.GetLeveltime();

        kCurrentEndLessLevel.kOnLevelGroupFinished = kEndLessLevelGroupFinished;

        // Slots are sized once: kStartSampleCount is both the number of samples laid out at start
        // and the ring size for later replacements.
        kContainerGameObject = new GameObject[kStartSampleCount];

        kContainerEndLessLevelObject = new KEndLessLevelRuntimeObject[kStartSampleCount];

        for (int j = 0; j < kStartSampleCount; j++)
        {
            kContainerGameObject[j] = new GameObject();
            kContainerGameObject[j].name = "edl" + j;
        }

        for (int i = 0; i < kStartSampleCount; i++)
        {
            KEndLessLevelRuntimeObject generated_obj = kCurrentEndLessLevel.Generate();

            // kIsEmpty true marks a generated sample from NonEmpty; false means the level had
            // nothing to give, and the slot stays unfilled.
            if (generated_obj.kIsEmpty)
            {
                // The first sample moves the start point by the camera. For X, with width 32 and
                // the viewport's right edge at world x 10, x becomes 16 + 5 = 21. For Y, it is
                // half the camera height plus half the width above the camera's y. Z keeps the
                // start point as it was.
                if (i == 0)
                {
                   kFirstStageWidth = generated_obj.kPlatformWidth;

                    Vector3 fp = kLevelStartPoint.position;

                    Vector3 vpwp = kCameraOfTheLevel.ViewportToWorldPoint(new Vector3(1,0,0));

                    float x = kFirstStageWidth/2 + vpwp.x / 2;
                    float y = kCameraComponent.kCameraHeightInWorldUnit / 2 + 
                                kFirstStageWidth / 2 + kCameraOfTheLevel.transform.position.y;


                    if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_X)
                    {
                        fp.x = x;
                    }
                    else if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_Y)
                    {
                        fp.y = y;
                    }

                    kLevelStartPoint.position = fp;

                    kNextGeneratedLevelPosition = kLevelStartPoint.position;
                }               

                generated_obj.kOnRemove = kEndLessLevelObjectOnRemove;

                generated_obj.kOnPowerSpawn = kPowerObjectSpawn;

                float levelgapdist = kCurrentEndLessLevel.GetLevelGapDistance();

                // Only slots that receive a sample are parented under this object.
                kContainerGameObject[i].transform.parent = transform;

                if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_X)
                {
                    // The layout step is the same on every axis: add the start offset, then (after
                    // the first sample) half the new and half the previous width, place the
                    // container, then add gap, end offset and start offset. Example with start
                    // offset 1, end offset 2, gap 3 and widths 32 then 20, starting from 0: the
                    // first centre is at 1, the cursor moves to 7, and the second centre lands at
                    // 7 + 1 + 10 + 16 = 34.
                    kNextGeneratedLevelPosition.x += kPlatformStartOffSet;

                    if (i != 0)
                    {
                        kNextGeneratedLevelPosition.x += generated_obj.kPlatformWidth / 2;
                        kNextGeneratedLevelPosition.x 
                            += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;
                    }                       
                    
                    kContainerGameObject[i].transform.position = kNextGeneratedLevelPosition;

                    // Create stores slot index i as kParentIndex, which removal later uses to
                    // reuse this slot.
                    generated_obj.Create(kSamplesBank, kContainerGameObject[i].transform, i);                   

                    kContainerEndLessLevelObject[i] = generated_obj;

                    PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[i];

                    kNextGeneratedLevelPosition.x += levelgapdist + kPlatformEndOffSet
                        + kPlatformStartOffSet;

                }
                else if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_Y)
                {
                    kNextGeneratedLevelPosition.y += kPlatformStartOffSet;

                    if (i != 0)
                    {
                        kNextGeneratedLevelPosition.y += generated_obj.kPlatformWidth / 2;
                        kNextGeneratedLevelPosition.y 
                            += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;
                    }

                    kContainerGameObject[i].transform.position = kNextGeneratedLevelPosition;

                    generated_obj.Create(kSamplesBank, kContainerGameObject[i].transform, i);
                    kContainerEndLessLevelObject[i] = generated_obj;


                    PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[i];

                    kNextGeneratedLevelPosition.y += levelgapdist + kPlatformEndOffSet
                        + kPlatformStartOffSet;
                }
                else if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_Z)
                {
                    kNextGeneratedLevelPosition.z += kPlatformStartOffSet;

                    if (i != 0)
                    {
                        kNextGeneratedLevelPosition.z += generated_obj.kPlatformWidth / 2;
                        kNextGeneratedLevelPosition.z 
                            += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;
                    }

                    kContainerGameObject[i].transform.position = kNextGeneratedLevelPosition;

                    generated_obj.Create(kSamplesBank, kContainerGameObject[i].transform, i);                    

                    kContainerEndLessLevelObject[i] = generated_obj;

                    PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[i];

                    kNextGeneratedLevelPosition.z += levelgapdist + kPlatformEndOffSet 
                        + kPlatformStartOffSet;
                }
            }
           
        }

        // Runs after all start samples are placed, so the event follows the full opening layout.
        if(kEvent != null)
        {
            kEvent.OnStageStart();
        }

        // Bounds are checked once a second, starting immediately, rather than every frame.
        InvokeRepeating("CheckLevelBounds", 0.0f, 1.0f);
    }

    public float GetFirstStageWidth()
    {
        return kFirstStageWidth;
    }

    private float GetNextSpawnTime()
    {
        return kMaxSpawnPowerTime;
    }

    public virtual void Update ()
    {

        // Time only advances for the stages before very hard; each step resets the clock and draws a
        // fresh duration from the new stage.
        if (kEndLessLevelGanerationType != KEnumEndLessLevelType.K_ENDLESS_VERYHARD)
        {
            // Example: with a drawn duration of 35 s, easy becomes medium once 35 s of frame time
            // have accumulated.
            kTimeOfEndLessLevel += Time.deltaTime;

            if(kTimeOfEndLessLevel >= kLevelTimeToChangeLevelGenerationType)
            {
                if(kEndLessLevelGanerationType == KEnumEndLessLevelType.K_ENDLESS_EASY)
                {
                    kTimeOfEndLessLevel = 0.0f;
                    kEndLessLevelGanerationType = KEnumEndLessLevelType.K_ENDLESS_MEDIUM;

                    // GetLevelTime makes its own random pick, so with several levels of a
                    // difficulty the duration may come from a different level than the one
                    // OnEndLessLevelTimeFinished selects.
                    kLevelTimeToChangeLevelGenerationType
                        = GetLevelTime(kEndLessLevelGanerationType);

                    OnEndLessLevelTimeFinished();
                }
                else if(kEndLessLevelGanerationType == KEnumEndLessLevelType.K_ENDLESS_MEDIUM)
                {
                    kTimeOfEndLessLevel = 0.0f;
                    kEndLessLevelGanerationType = KEnumEndLessLevelType.K_ENDLESS_HARD;

                    kLevelTimeToChangeLevelGenerationType
                        = GetLevelTime(kEndLessLevelGanerationType);

                    OnEndLessLevelTimeFinished();
                }
                else if (kEndLessLevelGanerationType == KEnumEndLessLevelType.K_ENDLESS_HARD)
                {
                    kTimeOfEndLessLevel = 0.0f;
                    kEndLessLevelGanerationType = KEnumEndLessLevelType.K_ENDLESS_VERYHARD;

                    kLevelTimeToChangeLevelGenerationType
                        = GetLevelTime(kEndLessLevelGanerationType);

                    OnEndLessLevelTimeFinished();
                }
            }
        }    
    }

    protected float GetLevelTime(KEnumEndLessLevelType type)
    {
        KEndLessLevel level = GetEndLessLevel(type);

        if (level != null)
        {
         return level.GetLeveltime();
        }

    // Falls back to the manager's 30 to 40 second range when the difficulty has no configured
    // level.
    return Random.Range(kMinTimeToChangeLevelGenerationType, 
                        kMaxTimeToChangeLevelGenerationType);
    }

    private void CheckLevelBounds()
    {
        for (int i = 0; i < kStartSampleCount; i++)
        {
            // Only slots holding a generated sample are checked; a never-filled slot holds a
            // default struct with kIsEmpty false. Update calls back OnEndLessLevelObjectRemove
            // once the sample has left the view.
            if (kContainerEndLessLevelObject[i].kIsEmpty)
            {
                kContainerEndLessLevelObject[i].Update(kCameraOfTheLevel,kDirectionOfLevelGeneration);
            }
        }
    }

    public void OnPowerObjectSpawned(int groupid, int objectid)
    {
        // Only the pair group 5, object 0 has an effect; any other pair is ignored.
        if (groupid == 5
            && objectid == 0)
        {
            kSpawnPowerElement = false;
            kSpawnPowerTimer = 0;
        }
    }

    public void OnEndLessLevelObjectRemove(KEndLessLevelRuntimeObject obj)
    {
        int nextelementindex = -1;

        // Only a generated sample gives up its slot; its kParentIndex names the slot to refill.
        if (obj.kIsEmpty)
        {
            if (kEvent != null)
            {
                kEvent.OnStageObjectRemove();
            }

            // The slot index is read before Destroy, because Destroy resets kParentIndex to -1.
            nextelementindex = obj.kParentIndex;

                obj.Destroy();
        }


        // An unset or out-of-range slot falls back to slot 0, so the writes below stay inside the
        // arrays.
        if (nextelementindex == -1)
        {
            nextelementindex = 0;
        }

        if(nextelementindex >= kStartSampleCount)
        {
            nextelementindex = 0;
        }



        // The replacement comes from the current level, which OnEndLessLevelGroupFinished or
        // OnEndLessLevelTimeFinished may have swapped since the previous sample.
        KEndLessLevelRuntimeObject generated_obj = kCurrentEndLessLevel.Generate();

        if (generated_obj.kIsEmpty)
        {
            generated_obj.kOnRemove = kEndLessLevelObjectOnRemove;

            generated_obj.kOnPowerSpawn = kPowerObjectSpawn;

            float levelgapdist = kCurrentEndLessLevel.GetLevelGapDistance();

            if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_X)
            {
                // Unlike in Start, both half widths are always added, since a previous sample has
                // been placed by now; the new sample goes after the newest one, not where the
                // removed one was.
                kNextGeneratedLevelPosition.x += kPlatformStartOffSet;

                kNextGeneratedLevelPosition.x += generated_obj.kPlatformWidth / 2;

                kNextGeneratedLevelPosition.x
                    += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;

                // The removed sample's container is moved forward and reused for the new sample.
                kContainerGameObject[nextelementindex].transform.position
                    = kNextGeneratedLevelPosition;

                // The new sample takes this slot index as its kParentIndex, so its own removal
                // will refill the same slot.
                generated_obj.Create(kSamplesBank, kContainerGameObject[nextelementindex].transform, nextelementindex);

                kContainerEndLessLevelObject[nextelementindex] = generated_obj;

                PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[nextelementindex];

                kNextGeneratedLevelPosition.x += levelgapdist + kPlatformEndOffSet
                    + kPlatformStartOffSet;
            }
            else if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_Y)
            {
                kNextGeneratedLevelPosition.y += kPlatformStartOffSet;

                kNextGeneratedLevelPosition.y += generated_obj.kPlatformWidth / 2;

                kNextGeneratedLevelPosition.y
                    += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;

                kContainerGameObject[nextelementindex].transform.position
                    = kNextGeneratedLevelPosition;

                generated_obj.Create(kSamplesBank, kContainerGameObject[nextelementindex].transform,nextelementindex);

                kContainerEndLessLevelObject[nextelementindex] = generated_obj;

                PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[nextelementindex];

                kNextGeneratedLevelPosition.y += levelgapdist + kPlatformEndOffSet
                    + kPlatformStartOffSet;
            }

            else if (kDirectionOfLevelGeneration == KEnumEndLessAxis.K_Z)
            {
                kNextGeneratedLevelPosition.z += kPlatformStartOffSet;

                kNextGeneratedLevelPosition.z += generated_obj.kPlatformWidth / 2;

                kNextGeneratedLevelPosition.z
                    += PrevoiusNewEndLessLevelObject.kPlatformWidth / 2;

                kContainerGameObject[nextelementindex].transform.position
                    = kNextGeneratedLevelPosition;

                generated_obj.Create(kSamplesBank, kContainerGameObject[nextelementindex].transform, nextelementindex);

                kContainerEndLessLevelObject[nextelementindex] = generated_obj;

                PrevoiusNewEndLessLevelObject = kContainerEndLessLevelObject[nextelementindex];

                kNextGeneratedLevelPosition.z += levelgapdist + kPlatformEndOffSet
                                                 + kPlatformStartOffSet;
            }

        }
    }

    public void OnEndLessLevelGroupFinished()
    {
        // Runs from inside the level's Generate, and the swap takes effect on the next Generate
        // call; with no level of the current difficulty, GetEndLessLevel returns null and the
        // current level is kept.
        kCurrentEndLessLevel = GetEndLessLevel(kEndLessLevelGanerationType) ?? kCurrentEndLessLevel;

        if (kCurrentEndLessLevel != null)
        {
            kCurrentEndLessLevel.kOnLevelGroupFinished = null;
            kCurrentEndLessLevel.kOnLevelGroupFinished = kEndLessLevelGroupFinished;
        }
    }

    /// <summary>
    /// Picks a random level of the new difficulty and binds its group-finished callback in the same
    /// way as a finished group; with none of that difficulty the current level goes on.
    /// </summary>
    public void OnEndLessLevelTimeFinished()
    {
        kCurrentEndLessLevel = GetEndLessLevel(kEndLessLevelGanerationType) ?? kCurrentEndLessLevel;

        if (kCurrentEndLessLevel != null)
        {
            kCurrentEndLessLevel.kOnLevelGroupFinished = null;
            kCurrentEndLessLevel.kOnLevelGroupFinished = kEndLessLevelGroupFinished;
        }
    }

    /// <summary>
    /// Counts the configured levels of one difficulty, which sizes the arrays built below.
    /// </summary>
    private int GetLevelCountAsPerType(KEnumEndLessLevelType type)
    {
        int count = 0;
        foreach(KEndLessLevel lvl in kEndLessLevels)
        {
            if(type == lvl.kLevelType)
            {
                count += 1;
            }
        }

        return count;
    }

    private void InitEndLessLevelAsPerLevelType()
    {
        int levelcount = this.kEndLessLevels.Count;

        int easylevelcount = GetLevelCountAsPerType(KEnumEndLessLevelType.K_ENDLESS_EASY);
        if (easylevelcount > 0)
        {
            // Two passes per difficulty: count, then copy in kEndLessLevels order; the j check
            // keeps the copy inside the counted size.
            kEasyLevels = new KEndLessLevel[easylevelcount];

            int j = 0;
            for (int i = 0; i < levelcount; i++)
            {
                KEndLessLevel lvl = kEndLessLevels[i];
                if (lvl.kLevelType == KEnumEndLessLevelType.K_ENDLESS_EASY)
                {
                    if (j < easylevelcount)
                    {
                        kEasyLevels[j] = kEndLessLevels[i];
                        j++;
                    }
                }
            }
        }

        int mediumlevelcount = GetLevelCountAsPerType(KEnumEndLessLevelType.K_ENDLESS_MEDIUM);
        if (mediumlevelcount > 0)
        {
            kMediumLevels = new KEndLessLevel[mediumlevelcount];

            int j = 0;
            for (int i = 0; i < levelcount; i++)
            {
                KEndLessLevel lvl = kEndLessLevels[i];
                if (lvl.kLevelType == KEnumEndLessLevelType.K_ENDLESS_MEDIUM)
                {
                    if (j < mediumlevelcount)
                    {
                        kMediumLevels[j] = kEndLessLevels[i];
                        j++;
                    }
                }
            }
        }


        int hardlevelcount = GetLevelCountAsPerType(KEnumEndLessLevelType.K_ENDLESS_HARD);
        if (hardlevelcount > 0)
        {
            kHardLevels = new KEndLessLevel[hardlevelcount];

            int j = 0;
            for (int i = 0; i < levelcount; i++)
            {
                KEndLessLevel lvl = kEndLessLevels[i];
                if (lvl.kLevelType == KEnumEndLessLevelType.K_ENDLESS_HARD)
                {
                    if (j < hardlevelcount)
                    {
                        kHardLevels[j] = kEndLessLevels[i];
                        j++;
                    }
                }
            }
        }


        int veryhardlevelcount = GetLevelCountAsPerType(KEnumEndLessLevelType.K_ENDLESS_VERYHARD);
        if (veryhardlevelcount > 0)
        {
            kVeryHardLevels = new KEndLessLevel[veryhardlevelcount];

            int j = 0;
            for (int i = 0; i < levelcount; i++)
            {
                KEndLessLevel lvl = kEndLessLevels[i];
                if (lvl.kLevelType == KEnumEndLessLevelType.K_ENDLESS_VERYHARD)
                {
                    if (j < veryhardlevelcount)
                    {
                        kVeryHardLevels[j] = kEndLessLevels[i];
                        j++;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Picks a random level of the given type. Int Random.Range excludes the upper bound, so the
    /// index is always in range for a non-empty array. Returns null for an unlisted type or one
    /// with no levels.
    /// </summary>
    private KEndLessLevel GetEndLessLevel(KEnumEndLessLevelType type)
    {
        if(type == KEnumEndLessLevelType.K_ENDLESS_EASY)
        {
            int level = Random.Range(0, kEasyLevels.Length);
            if (level >= 0 && level < kEasyLevels.Length)
            {
                return kEasyLevels[level];
            }
        }
        else if (type == KEnumEndLessLevelType.K_ENDLESS_MEDIUM)
        {
            int level = Random.Range(0, kMediumLevels.Length);
            if (level >= 0 && level < kMediumLevels.Length)
            {
                return kMediumLevels[level];
            }
        }
        else if (type == KEnumEndLessLevelType.K_ENDLESS_HARD)
        {
            int level = Random.Range(0, kHardLevels.Length);
            if (level >= 0 && level < kHardLevels.Length)
            {
                return kHardLevels[level];
            }
        }
        else if (type == KEnumEndLessLevelType.K_ENDLESS_VERYHARD)
        {
            int level = Random.Range(0, kVeryHardLevels.Length);
            if (level >= 0 && level < kVeryHardLevels.Length)
            {
                return kVeryHardLevels[level];
            }
        }

        return null;
    }
}
