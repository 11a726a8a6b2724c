using UnityEngine;

/// <summary>
/// Has no behaviour yet; it only attaches as a component.
/// </summary>
public class KGUIJoystick : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
