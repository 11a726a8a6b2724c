/*
 * GUI event handler for an object that also has a KGUIManager. While the manager has focus, Escape
 * clears focus and loads GameLevelScene. Releasing button 4 clears focus and reloads the current
 * level.
 */
using UnityEngine;

public class TalreLorHud : KGUIEvents{

	KGUIManager kThisGuiManager;
	// Use this for initialization
	void Start () {
		kThisGuiManager = GetComponent<KGUIManager>();
	}
	
	// Update is called once per frame
	void Update () {
	if(null != kThisGuiManager && kThisGuiManager.kIsFocus)
		{
			if(Input.GetKeyDown(KeyCode.Escape))
			{
				kThisGuiManager.kIsFocus = false;
				KApplication.kInstance.LoadScene("GameLevelScene");
			}
		}
	}

	public override void OnButtonPressed(int buttonid)
	{
	}
	
	public override void OnButtonReleased(int buttonid)
	{
		if(4 == buttonid &&null != kThisGuiManager)
		{
			kThisGuiManager.kIsFocus = false;
			Application.LoadLevel(Application.loadedLevelName);
		}
	}
}
