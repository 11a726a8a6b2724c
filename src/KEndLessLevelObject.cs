using System;
using UnityEngine;

[Serializable]
public class KEndLessLevelObject
{
    public int kEndLessSampleBankIndex; // you can make the following use this as objectid from pools
    public float kPlatformWidth;

    /// <summary>
    /// Defaults are bank index 0 and width 32.
    /// </summary>
    public KEndLessLevelObject()
    {
        this.kEndLessSampleBankIndex = 0;
        this.kPlatformWidth = 32;
    }
}
