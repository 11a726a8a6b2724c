/*
 * Handles the pause dialog. Button 0 resumes the level. Button 1 restarts by reloading the current
 * scene with fromWhat set to 5. Button 2 exits to GameLevelScene with fromWhat set to 3, showing
 * the preloader first. Each path calls KLevelEvents first and then hides the dialog.
 */
using UnityEngine;

public class TalreLorHudPauseEvent : KGUIEvents
{
	private KGUIDialog kGUIDialog;
	protected KGUIPreLoader kPreLoader = null;
	
	private void Awake()
	{
		kGUIDialog = GetComponent<KGUIDialog>();
		kPreLoader = FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
		
	}
	
	public override void OnButtonReleased(int buttonid)
	{
		if (buttonid == 0){
			//resume
			KLevelEvents.kInstance.OnLevelResume();
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			
		}else if (buttonid == 1){
			//restart
			KLevelEvents.kInstance.OnLevelRestart();
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 5);
			KApplication.kInstance.LoadScene(Application.loadedLevelName);
			
		}else if (buttonid == 2){
			//main
			KLevelEvents.kInstance.OnLevelExit();
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 3);
			if (kPreLoader!=null){
				kPreLoader.Show();
			}
			KApplication.kInstance.LoadScene("GameLevelScene", 1.0f);
		}
	}
}
