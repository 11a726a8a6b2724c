/*
 * Controls the help screen. Escape while focused, or button 99, fades the camera out over one
 * second, calls MoveGui(6, 1), and resets the child swipe list when there is one.
 */
using UnityEngine;

public class TalreLorHelpScene : KGUIEvents {

	
	private KGUICameraTween kCameraTween;
	private KGUIManager kThisManager;
	private KSwipeControList kSwipeControl;
	
	public void Start () {
		kThisManager = GetComponent<KGUIManager>();
		kCameraTween = FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
		kSwipeControl = GetComponentInChildren<KSwipeControList>();
	}
	
	protected void Update(){
		if (kThisManager!=null && kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape)){ 
			// Focus is cleared first, so this branch runs once until the manager is focused again.
			kThisManager.kIsFocus = false;
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(6, 1);
			if (kSwipeControl!=null){
				kSwipeControl.ResetControl();
			}
		}
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	public override void OnButtonReleased(int buttonid){
		if (buttonid == 99){
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(6, 1);
			if (kSwipeControl!=null){
				kSwipeControl.ResetControl();
			}
		}
	}
}
