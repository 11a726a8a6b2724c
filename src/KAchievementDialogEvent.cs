/*
 * Forwards button events from the dialog to the KGUIMessageDialog on the same object. A release
 * also hides that dialog, and if the component is missing every event is ignored.
 */
using UnityEngine;

public class KAchievementDialogEvent : KGUIEvents {
	private KGUIMessageDialog kGUIManager;
	public KAchievementDialogEvent()
	{
	}
	
	public void Start() {
		kGUIManager = GetComponent<KGUIMessageDialog>();
	}
	
	public override void OnButtonPressed(int buttonid){
		if (kGUIManager!=null){
			kGUIManager.OnButtonPressed(buttonid);
		}
	}
	public override void OnDialogShow(){
	}
	
	public override void OnDialogHide(){
	}
	
	public override void OnButtonReleased(int buttonid){
		if (kGUIManager!=null){
			kGUIManager.OnButtonReleased(buttonid);
			kGUIManager.HideDialog();
		}
	}
}
