using UnityEngine;

using Object = UnityEngine.Object;

/// <summary>
/// Receives the behaviour instance itself, not a state value.
/// </summary>
public delegate void KOnBaseBehaviourChange(KBaseBehaviour behaviour);

public delegate void KOnGameEntityStateChange(TalreLorEntityState state);
