/*
 * Empty MonoBehaviour whose Start and Update do nothing.
 */
using UnityEngine;

public class KSimpleSpyState : MonoBehaviour {
	void Start () {	
	}
	
	void Update () {	
	}
}
