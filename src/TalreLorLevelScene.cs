/*
 * Runs the main level selection screen. Start places the swipe list at the stored MainLevel. It
 * enables or disables each level button from the user's level states and shows how many keys each
 * level has collected. Buttons 0 to 3 store MainLevel, ask the sub-level screen to load, and move
 * the camera. Button 99 or Escape loads kNextSceneToLoad. kPreLoaded makes sure only one scene
 * load is started.
 */
using UnityEngine;
using System.Collections.Generic;

public class TalreLorLevelScene : KGUIEvents {
	public string kNextSceneToLoad = "none";
	
	private KGUIManager kThisManager;
	
	private bool kPreLoaded;
	private TalreLorSubLevelScene talreLorSubLevelScene;
	
	private List<KGUIElement> kLevelButtons = new List<KGUIElement>();
	
	private KSwipeControList kSwipeControList;
	
	private KGUICameraTween kCameraTween = null;
	
	public void Awake() {
		
		talreLorSubLevelScene = FindObjectOfType(typeof(TalreLorSubLevelScene)) as TalreLorSubLevelScene;
		kSwipeControList = GetComponentInChildren<KSwipeControList>();
		kThisManager = GetComponent<KGUIManager>();
	}
	
	public void Start() {
		int mainlevelid = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
		
		// A value of -1 means no level is stored, so the list opens at its configured start index.
		if (mainlevelid == -1){
			if (kSwipeControList!=null){
				kSwipeControList.SetSwipeCtlCurrentValue(kSwipeControList.kListIndexOnStart);
			}
		}else if (mainlevelid >= 0){
			//bounding
			if (mainlevelid <= kSwipeControList.kListIndexOnStart){
				mainlevelid = kSwipeControList.kListIndexOnStart;
			}
			if (mainlevelid >= kSwipeControList.kMaxValueOfIndex){
				mainlevelid = kSwipeControList.kMaxValueOfIndex;
			}
			if (kSwipeControList!=null){
				kSwipeControList.ResetControl(mainlevelid);
			}
		}
		
		kLevelButtons.AddRange(GetComponentsInChildren<KGUIListItemButton>());
		kLevelButtons.Sort(new SortGUIElementIDByAccending());
		if (KApplication.kInstance.IsValid()){
			KLevelUser tl = KApplication.kInstance.GetLevelInfo().GetUser();
			if (tl!=null){
				for (int i = 0; i < kLevelButtons.Count; i++)
				{
					// Level state 0 disables the button; any other state enables it. InitElements
					// is called afterwards so the change shows on the button.
					if ((int) tl.GetInfo().GetLevelOf(i).GetState() == 0)
					{
						kLevelButtons[i].kIsDiabled = true;
					}else{
						kLevelButtons[i].kIsDiabled = false;
					}
					kLevelButtons[i].InitElements();
				}
				
				//update the key
				for (int i = 0; i < kLevelButtons.Count; i++)
				{
					int currentKey = tl.GetInfo().GetLevelOf(i).GetCollectedItemCount(0);
					// Item 0 is counted as keys. The maximum is one less than the level count, so
					// a section with 5 levels shows out of 4.
					int maxKey = tl.GetInfo().GetLevelOf(i).GetLevelCount() - 1;
					KGUISectorLevelInfo sectorLevelInfo = kLevelButtons[i].GetComponent<KGUISectorLevelInfo>();
					if (sectorLevelInfo!=null){
						sectorLevelInfo.SetKey(currentKey, maxKey);
					}
				}
				
			}
		}
		
		kCameraTween = FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
		
		kPreLoaded = false;
	}
	
	protected void Update(){
		// The kPreLoaded check stops a second scene load once one has started, whether it came
		// from Escape or button 99.
		if (kThisManager!=null && ! kPreLoaded && kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape)){ 
			kThisManager.kIsFocus = false;
			kPreLoaded = true;
			KApplication.kInstance.LoadScene(kNextSceneToLoad);
		}
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	public override void OnButtonReleased(int buttonid){
		if (kPreLoaded){
			return;
		}
		if (buttonid == 99)
		{
			kPreLoaded = true;
			KApplication.kInstance.LoadScene(kNextSceneToLoad);
			
		}else if ( buttonid >=0 && buttonid < 4){
			KApplication.kInstance.GetEnvironment().SetInteger("MainLevel", buttonid);
			
			if (talreLorSubLevelScene!=null){
				talreLorSubLevelScene.LoadLevel();
			}
			kCameraTween.MoveGui(0, 1);
			kCameraTween.FadeOutCamera(1.0f);
		}
	}
}
