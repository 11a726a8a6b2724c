/*
 * Handles the level-finished dialog. Awake collects the rank, star, tries and time displays from
 * the children, plus the three buttons found by child name. The Show methods push result values
 * into those displays, each skipping a display that is missing. Button releases leave the level:
 * button 0 goes to the level menu, 1 restarts and 2 goes to the next level. Each path hides the
 * dialog and sets fromWhat before loading.
 */
using UnityEngine;

public class TalreLorHudFinishedEvent : KGUIEvents
{
	private KGUIHudRank kRankGUI;
	private KGUIHudStar kStarGUI;
	private KGUIHudTries kTriesGUI;
	private KGUIHudBestTime kBestTime;
	private KGUIHudTime kTime;
	private KGUIDialog kGUIDialog;
	
	private KGUIButton kNextButton;
	private KGUIButton kMainButton;
	private KGUIButton kRestartButton;
	
	protected KGUIPreLoader kPreLoader = null;
	
	private void Awake()
	{
		kRankGUI = GetComponentInChildren<KGUIHudRank>();
		kStarGUI = GetComponentInChildren<KGUIHudStar>();
		kTriesGUI = GetComponentInChildren<KGUIHudTries>();
		kTime = GetComponentInChildren<KGUIHudTime>();
		kBestTime = GetComponentInChildren<KGUIHudBestTime>();
		kGUIDialog = GetComponent<KGUIDialog>();
		
		// FindChild looks up these exact child names. If a child is missing, the chained
		// GetComponent call throws.
		kNextButton = transform.FindChild("_next").GetComponent<KGUIButton>();
		kMainButton = transform.FindChild("Mainmenu").GetComponent<KGUIButton>();
		kRestartButton = transform.FindChild("Restart").GetComponent<KGUIButton>();
		
		kPreLoader = FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
		
	}
	
	public override void OnButtonReleased(int buttonid)
	{
		// Button 0 exits to GameLevelScene with fromWhat set to 3. The preloader is shown before
		// the load starts.
		if (buttonid == 0){
			//main
			KLevelEvents.kInstance.OnLevelExit();
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 3);
			if (kPreLoader!=null){
				kPreLoader.Show();
			}
			KApplication.kInstance.LoadScene("GameLevelScene");
			
		}else if (buttonid == 1){
			//restart
			KLevelEvents.kInstance.OnLevelRestart();
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 5);
			KApplication.kInstance.LoadScene(Application.loadedLevelName);
			
		}else if (buttonid == 2){
			//next
			if (kGUIDialog!=null){
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 6);
			KLevelEvents.kInstance.OnLevelExit();
			if (kPreLoader!=null){
				kPreLoader.Show();
			}
			KLevelEvents.kInstance.LoadNextLevel();
		}
	}
	
	/// <summary>
	/// Besides setting the next button's disabled flag, this always moves restart to x 2.5 and main
	/// menu to x -2.5, whatever state is passed.
	/// </summary>
	public void DisableNextButton(bool state){
		if (kNextButton!=null){
			kNextButton.kIsDiabled=state;
			kNextButton.InitElements();
		}
		
		
		if (kRestartButton!=null){
			Vector3 tempPos = kRestartButton.kTransform.localPosition;
			tempPos.x = 2.5f;
			kRestartButton.kTransform.localPosition = tempPos;
		};
		if (kMainButton!=null){
			Vector3 tempPos = kMainButton.kTransform.localPosition;
			tempPos.x = -2.5f;
			kMainButton.kTransform.localPosition = tempPos;
		};
	}
	
	public void DisableAllButton(bool state){
		if (kNextButton!=null){
			kNextButton.kIsDiabled=state;
			kNextButton.InitElements();
		}
		if (kRestartButton!=null){
			kRestartButton.kIsDiabled=state;
			kRestartButton.InitElements();
		}
		if (kMainButton!=null){
			kMainButton.kIsDiabled=state;
			kMainButton.InitElements();
		}
	}
	
	/// <summary>
	/// Shows the current and best times. The best time blinks only when isnewbest is set.
	/// </summary>
	public void ShowTime(float seconds, float besttime, bool isnewbest=false){
		if (kTime!=null){
			kTime.ShowTime(seconds);
		}
		if (kBestTime!=null){
			kBestTime.ShowTime(besttime);
			if(isnewbest)
			{
				kBestTime.ShowBlink();
			}
		}
	}
	
	private int GetLevelBestTime(){
		return 0;
	}
	
	public void ShowStar(int star){
		if (kStarGUI!=null){
			kStarGUI.ShowStar(star);
		}
	}
	
	/// <summary>
	/// Maps rank 0 to "A", 1 to "B", 2 to "C" and 3 to "D". Any other value shows an empty string,
	/// so a rank of 4 leaves the rank blank.
	/// </summary>
	public void ShowRank(int rank, bool isnewbest=false){
		string txtRank = string.Empty;
		if (rank == 0){
			txtRank = "A";
		}else if (rank == 1){
			txtRank = "B";
		}else if (rank == 2){
			txtRank = "C";
		}else if (rank == 3){
			txtRank = "D";
		}else{
			txtRank = string.Empty;
		}
		
		if (kRankGUI!=null){
			kRankGUI.ShowRank(txtRank);
			if(isnewbest)
			{
				kRankGUI.ShowBlink();
			}
		}
	}
	
	public void ShowTries(int tries){
		if (kTriesGUI!=null){
			kTriesGUI.ShowTries(tries);
		}
	}
}
