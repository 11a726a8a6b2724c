/*
 * Lets the user pick a windowed screen resolution from an inspector list, using an IMGUI selection
 * grid and a landscape toggle. The chosen entry is applied whenever the grid selection changes.
 */
using UnityEngine;

[System.Serializable]
public class KResolution{
	public string kResoultionName;
	public int Width;
	public int Height;
}

public class KResolutionTester : MonoBehaviour {

	public bool kIsLandSacpe =  true;
	public int selGridInt = 0;
	public KResolution[] kResolutionData;
	public Shader kShader;
	
	private int kChangeInt = 0;
	private string[] selStrings;
	private bool kIsPressed = false;

	// Use this for initialization
	void Start () {
		//Reassign
		selStrings = new string[kResolutionData.Length];
		for(int i=0; i < kResolutionData.Length; i++)
		{
			selStrings[i] = kResolutionData[i].kResoultionName;
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void OnGUI()
	{
		GUI.BeginGroup(new Rect(0, 25, 400, 200));
		
		kIsLandSacpe = GUI.Toggle(new Rect(25, 0, 100, 30), kIsLandSacpe, "LandScape");
		
		selGridInt = GUI.SelectionGrid(new Rect(25, 25, 200, 80), selGridInt, selStrings, 2);
		
		GUI.EndGroup();
		
		// Only a change of grid index sets kIsPressed, so flipping the landscape toggle alone
		// applies nothing until another entry is picked.
		if(selGridInt != kChangeInt)
		{
			kChangeInt = selGridInt;
			kIsPressed = true;
		}
		
		if(kIsPressed){
			if(kIsLandSacpe){
				Screen.SetResolution(kResolutionData[selGridInt].Width, kResolutionData[selGridInt].Height, false);
			}else{
				// Portrait swaps the dimensions, so a 1920 by 1080 entry requests 1080 by 1920.
				Screen.SetResolution(kResolutionData[selGridInt].Height, kResolutionData[selGridInt].Width, false);
			}
			kIsPressed = false;
		}
		
	}
}
