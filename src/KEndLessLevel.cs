/*
 * Hands out platform descriptions one at a time for one difficulty, drawing them from a randomly
 * chosen group of samples. OnCreate must run first so that each group it activates gets a non-null
 * finish callback. Generate picks a group on first use, and OnEndLessGroupFinished switches to
 * another random group when the current one reports it has handed out every sample. It then
 * forwards the event to kOnLevelGroupFinished, which the manager sets.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KEndLessLevel
{
    public string kNameOfTheLevel = "UnNamed";
    public KEnumEndLessLevelType kLevelType = KEnumEndLessLevelType.K_ENDLESS_EASY;
    public float kMinTimeToChangeLevelGenerationType = 30.0f;
    public float kMaxTimeToChangeLevelGenerationType = 40.0f;

    public float kMinDistanceBetweenPlatforms = 1;
    public float kMaxDistanceBetweenPlatforms = 5;

    public List<KEndLessLevelGroup> kLevelSamplesGroup = new List<KEndLessLevelGroup>();

    public KEndLessLevelGroupFinished kOnLevelGroupFinished;

    KEndLessLevelGroup kCurrentLevelGroup;

    KEndLessLevelGroupFinished kEndLessLevelGroupFinished;

    private int kGroupId = -1;

    public void OnCreate()
    {
        this.kEndLessLevelGroupFinished = OnEndLessGroupFinished;
    }

    public float GetLevelGapDistance()
    {
        return UnityEngine.Random.Range(kMinDistanceBetweenPlatforms, kMaxDistanceBetweenPlatforms);
    }

    public float GetLeveltime()
    {
        return UnityEngine.Random.Range(kMinTimeToChangeLevelGenerationType, kMaxTimeToChangeLevelGenerationType);
    }

    public KEndLessLevelRuntimeObject Generate()
    {
        if (kCurrentLevelGroup == null)
        {
            kCurrentLevelGroup = GetNextLevelGroup();
            if (kCurrentLevelGroup != null)
            {
                kCurrentLevelGroup.Reset();
                // Assigned after Reset because Reset clears the group's callback; in the other
                // order the group could never report finishing.
                kCurrentLevelGroup.kOnGroupFinishedEvent = this.kEndLessLevelGroupFinished;
            }
        }

        if (kCurrentLevelGroup == null)
        {
            return KEndLessLevelRuntimeObject.Empty;
        }

        // NonEmpty sets kIsEmpty to true, which the manager reads as a real sample to place.
        KEndLessLevelRuntimeObject nlvl = KEndLessLevelRuntimeObject.NonEmpty;

        KEndLessLevelObject lvl = kCurrentLevelGroup.GetLevelObject();

        if (lvl != null)
        {
            nlvl.kEndLessSampleBankIndex = lvl.kEndLessSampleBankIndex;
            nlvl.kPlatformWidth = lvl.kPlatformWidth;
            return nlvl;
        }

        return KEndLessLevelRuntimeObject.Empty;
    }

    public KEndLessLevelObject[] Generate(int samples)
    {
        return null;
    }

    private void OnEndLessGroupFinished()
    {
        if (kCurrentLevelGroup != null)
        {
            // The finished group is reset first, which also drops its callback; if the random pick
            // below returns the same group, it is reset again and gets the callback back.
            kCurrentLevelGroup.Reset();
        }

        // This runs from inside the old group's GetLevelObject, so the sample being handed out
        // still comes from the old group; the new group serves from the next Generate call.
        kCurrentLevelGroup = GetNextLevelGroup();

        if (kCurrentLevelGroup != null)
        {
            kCurrentLevelGroup.Reset();
            kCurrentLevelGroup.kOnGroupFinishedEvent = this.kEndLessLevelGroupFinished;
        }

        if (kOnLevelGroupFinished != null)
        {
            kOnLevelGroupFinished();
        }
    }

    private KEndLessLevelGroup GetNextLevelGroup()
    {
        // With no groups, Random.Range(0, 0) gives 0, which fails the range check below and yields
        // null.
        int randomindex = UnityEngine.Random.Range(0, kLevelSamplesGroup.Count);

        this.kGroupId = randomindex;

        if (randomindex >= 0 && randomindex < kLevelSamplesGroup.Count)
        {
            return kLevelSamplesGroup[randomindex];
        }

        return null;
    }
}
