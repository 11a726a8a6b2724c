using UnityEngine;

public class KLevelNameTextUtil : MonoBehaviour {
	/// <summary>
	/// Requires a TextMesh on the same GameObject; Start throws if it is missing.
	/// </summary>
	private TextMesh kNameOfTheLevel;
	// Use this for initialization
	void Start () {
		kNameOfTheLevel = GetComponent<TextMesh>();
		// Shows the scene name as the level title.
		kNameOfTheLevel.text = Application.loadedLevelName;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
