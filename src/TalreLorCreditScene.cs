/*
 * Controls the credits screen. Escape while focused, or button 99, fades the camera out over one
 * second and calls MoveGui(3, 2) on the shared camera tween. Clearing focus makes Escape act only
 * once.
 */
using UnityEngine;

public class TalreLorCreditScene : KGUIEvents {

	
	private KGUIManager kThisManager;
	private KGUICameraTween kCameraTween;
	
	
	public void Start () {
		kThisManager = GetComponent<KGUIManager>();
		kCameraTween = FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
	}
	
	protected void Update(){
		if (kThisManager!=null && kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape)){ 
			kThisManager.kIsFocus = false;
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(3, 2);
		}
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	public override void OnButtonReleased(int buttonid){
		if (buttonid == 99){
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(3, 2);
		}
	}
}
