/*
 * Serves the samples of one group in one of four orders: as listed, reversed, random with repeats,
 * or a shuffled order with no repeats. Reset must run before the first GetLevelObject, because the
 * cursors start at -1. Reset also clears kOnGroupFinishedEvent, so the owner assigns the callback
 * afterwards. Each order fires that callback on the draw that completes Count draws and then wraps
 * its cursor. An empty list fires it and yields null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class KEndLessLevelGroup
{
    public KEnumEndLessLevelGenerationType kGenerateType = KEnumEndLessLevelGenerationType.K_LEVEL_ORDERLY;
    public float kPriority;

    public List<KEndLessLevelObject> kLevelSamples = new List<KEndLessLevelObject>();

    public KEndLessLevelGroupFinished kOnGroupFinishedEvent;

    /// <summary>
    /// Index chosen by the last GetLevelObject, or -1 when none.
    /// </summary>
    private int kLevelObjectId = -1;
    /// <summary>
    /// Each order keeps its own cursor, and Reset sets all of them to their starting values.
    /// </summary>
    private int kLevelObjectOrderlyId = -1;
    private int kLevelObjectReverseId = -1;
    private int kLevelObjectRandomlyId = -1;
    private int kLevelObjectRandomlyUniqueId = -1;

    /// <summary>
    /// A permutation of 0..Count-1 for the no-repeat order, read front to back through
    /// kLevelObjectRandomlyUniqueId.
    /// </summary>
    private int[] kRandomUniqueId;
    private bool kIsRandomUniqueArrayCreated = false;


    public void Shuffle(int[] uniques)
    {
        int temp;

        // Each position swaps with a random one anywhere in the array, so the contents stay a
        // permutation; an empty array skips the loop.
        for (int i = 0; i < uniques.Length; i++)
        {
            temp = uniques[i];

            int index = UnityEngine.Random.Range(0, uniques.Length);

            uniques[i] = uniques[index];
            uniques[index] = temp;
        }
    }

    /// <summary>
    /// The unique order array is sized from the sample count and rebuilt when that count changes; it
    /// is reshuffled on every reset.
    /// </summary>
    public void Reset()
    {
        if (!kIsRandomUniqueArrayCreated || this.kRandomUniqueId.Length != this.kLevelSamples.Count)
        {
            CreateRandomUniqueOrder();
        }

        if (this.kRandomUniqueId.Length >= this.kLevelSamples.Count)
        {
            Shuffle(this.kRandomUniqueId);
        }

        this.kLevelObjectId = -1;
        this.kLevelObjectOrderlyId = 0;
        this.kLevelObjectRandomlyId = 0;
        // Reverse order starts from the last sample; with no samples this is -1.
        this.kLevelObjectReverseId = this.kLevelSamples.Count - 1;
        this.kLevelObjectRandomlyUniqueId = 0;

        this.kOnGroupFinishedEvent = null;
    }

    /// <summary>
    /// Sizes the unique order array to the sample count, holding 0, 1, 2... in order.
    /// </summary>
    private void CreateRandomUniqueOrder()
    {
        this.kRandomUniqueId = new int[this.kLevelSamples.Count];
        this.kIsRandomUniqueArrayCreated = true;

        for (int i = 0; i < this.kRandomUniqueId.Length; i++)
        {
            this.kRandomUniqueId[i] = i;
        }
    }

    public KEndLessLevelObject GetLevelObject()
    {
        if (kGenerateType == KEnumEndLessLevelGenerationType.K_LEVEL_ORDERLY)
        {
            kLevelObjectId = GetId();
        }
        else if (kGenerateType == KEnumEndLessLevelGenerationType.K_LEVEL_REVERSE)
        {
            kLevelObjectId = GetReverseId();
        }
        else if (kGenerateType == KEnumEndLessLevelGenerationType.K_LEVEL_RANDOMLY)
        {
            kLevelObjectId = GetRandomId();
        }
        else if (kGenerateType == KEnumEndLessLevelGenerationType.K_LEVEL_UNIQUE_RANDOMLY)
        {
            kLevelObjectId = GetRandomUniqueId();
        }

        // -1 marks an empty sample list; an unrecognised kGenerateType leaves the id unchanged,
        // which is -1 right after Reset, so null is returned.
        if (kLevelObjectId != -1)
        {
            return kLevelSamples[kLevelObjectId];
        }

        return null;
    }

    private int GetRandomUniqueId()
    {
        if (kLevelSamples.Count == 0)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }
            return -1;
        }

        // Rebuilds and reshuffles when the sample count has changed since the last build,
        // restarting the walk so the cursor stays inside the new array.
        if (!kIsRandomUniqueArrayCreated || this.kRandomUniqueId.Length != this.kLevelSamples.Count)
        {
            CreateRandomUniqueOrder();
            Shuffle(this.kRandomUniqueId);
            this.kLevelObjectRandomlyUniqueId = 0;
        }

        int randomindex = this.kRandomUniqueId[this.kLevelObjectRandomlyUniqueId];

        this.kLevelObjectRandomlyUniqueId += 1;

        // Example with 3 samples and order [2,0,1]: draws return 2, 0, 1; the third draw moves the
        // cursor to 3, fires the callback and wraps it to 0.
        if (this.kLevelObjectRandomlyUniqueId >= this.kLevelSamples.Count)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }
            
            this.kLevelObjectRandomlyUniqueId = 0;
        }

        return randomindex;
    }

    private int GetRandomId()
    {
        if (kLevelSamples.Count == 0)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }
            return -1;
        }

        // Samples may repeat; the counter below only counts draws, so the group still finishes
        // after Count picks.
        int randomindex = UnityEngine.Random.Range(0, kLevelSamples.Count);

        this.kLevelObjectRandomlyId += 1;

        if (this.kLevelObjectRandomlyId >= this.kLevelSamples.Count)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }

            this.kLevelObjectRandomlyId = 0;
        }

        return randomindex;
    }

    private int GetId()
    {
        if (kLevelSamples.Count == 0)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }
            return -1;
        }

        // Example with 3 samples: successive calls return 0, 1, 2, and the call returning 2 fires
        // the callback and wraps the cursor to 0.
        int randomindex = this.kLevelObjectOrderlyId;

        this.kLevelObjectOrderlyId += 1;
        if (this.kLevelObjectOrderlyId >= this.kLevelSamples.Count)
        {
            if (kOnGroupFinishedEvent != null)
            {
                kOnGroupFinishedEvent();
            }

            this.kLevelObjectOrderlyId = 0;
        }

        return randomindex;
    }

    private int GetReverseId()
    {
   
            if (kLevelSamples.Count == 0)
            {
                if (kOnGroupFinishedEvent != null)
                {
                    kOnGroupFinishedEvent();
                }
                return -1;
            }

            int id = kLevelObjectReverseId;

            kLevelObjectReverseId -= 1;

            // With 3 samples the calls return 2, 1, 0; returning 0 drops the cursor to -1, which
            // fires the callback and wraps it back to 2.
            if (kLevelObjectReverseId < 0)
            {
                if (kOnGroupFinishedEvent != null)
                {
                    kOnGroupFinishedEvent();
                }
                kLevelObjectReverseId = kLevelSamples.Count - 1;
            }
       

        return id;
    }
}
