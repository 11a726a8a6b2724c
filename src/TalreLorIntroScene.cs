/*
 * Intro screen where releasing any button loads the scene named in kNextSceneToLoad.
 */
using UnityEngine;

public class TalreLorIntroScene : KGUIEvents {
	
	public string kNextSceneToLoad = "none";
	
	public void Start () {
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	public override void OnButtonReleased(int buttonid){
		
		KApplication.kInstance.LoadScene(kNextSceneToLoad);
	}
}
