/*
 * Declares a void callback type that takes a single TalreLorEntityState argument.
 */
using UnityEngine;

using Object = UnityEngine.Object;

public delegate void KOnGameEntityStateChange(TalreLorEntityState state);
