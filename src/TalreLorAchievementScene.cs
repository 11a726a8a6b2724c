/*
 * Drives the achievement screen. Start sets up and refreshes the child achievement list. Escape or
 * button 99 fades the camera and moves the GUI back. Button 0 opens the platform achievement view,
 * or starts sign-in when signed out. A flag set when the view opens lets the next regain of focus
 * clear AndroidSignIn if the user returned still signed out.
 */
using UnityEngine;

public class TalreLorAchievementScene : KGUIEvents {
	
	private KGUIManager kThisManager;
	private KGUICameraTween kCameraTween;
	protected KGUIAchievementList kGUIAchievementList;
	protected bool kIsLeaderBoardCalled = false;
	
	public void Start () {
		kIsLeaderBoardCalled = false;
		kThisManager = GetComponent<KGUIManager>();
		kCameraTween = FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
		kGUIAchievementList = GetComponentInChildren<KGUIAchievementList>();
		if (kGUIAchievementList != null){
			kGUIAchievementList.OnInit();
			kGUIAchievementList.UpdateAchievement();
		}
	}
	
	protected void Update(){
		// Focus is cleared before the transition, so this branch fires once and later Escape
		// presses are ignored until the manager has focus again.
		if (kThisManager!=null && kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape)){ 
			kThisManager.kIsFocus = false;
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(5, 1);
		}
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	protected void OnApplicationFocus(bool focus)
	{
		if (focus){
			if (kIsLeaderBoardCalled){
				//call when user cancel
				if (!KApplication.kInstance.IsSignedIn()){
					KApplication.kInstance.GetEnvironment().SetInteger("AndroidSignIn", 0);
				}
			}
			kIsLeaderBoardCalled = false;
		}else{
			
		}
	}
	
	public override void OnButtonReleased(int buttonid){
		
		if (buttonid == 0){
			if (KApplication.kInstance.IsValid()){
				if (KApplication.kInstance.IsSignedIn()){
					KApplication.kInstance.ShowAchievementAll();
					kIsLeaderBoardCalled = true;
				}else{
					KApplication.kInstance.SignIn(true);
				}
			}
		}
		if (buttonid == 99){
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(5, 1);
		}
	}
}
