/*
 * Asset holding a serialized list of named entity tags; CompareTag ignores the list and returns
 * false for every tag.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class TalreLorEntityType
{
    [SerializeField]
    public string kName;
}

public class TalreLorEntityTagManager : ScriptableObject {
    [SerializeField]
    public List<TalreLorEntityType> kTags = new List<TalreLorEntityType>();
    public bool CompareTag(string tag)
    {
        return false;
    }
}
