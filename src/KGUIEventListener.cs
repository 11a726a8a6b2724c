/*
 * Component that holds no state and does nothing in Start or Update.
 */
using UnityEngine;

public class KGUIEventListener : MonoBehaviour {

	public KGUIEventListener() {
	}

	void Start () {
	}
	
	void Update () {
	}
}
