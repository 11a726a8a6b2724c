using UnityEngine;

/// <summary>
/// Default handler added by KEndLessLevelManager when no event component is present. Every callback
/// does nothing.
/// </summary>
public class KDefaultEndLessLevelEvent : KEndLessLevelEvent
{
}
