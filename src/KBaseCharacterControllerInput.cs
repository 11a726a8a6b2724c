/*
 * Exposes horizontal, vertical and jump-button input; subclasses set or override the values.
 */
using UnityEngine;

public class KBaseCharacterControllerInput : MonoBehaviour {

    public virtual float x { get; protected set; }
    public virtual float y { get; protected set; }
    public virtual bool jumpButtonHeld { get; protected set; }
    public virtual bool jumpButtonDown { get; protected set; }


}
