/*
 * Drives the in-level HUD: it shows the timer, turns Escape or button 0 into a pause, and opens or
 * closes the pause, complete, failed and achievement dialogs. Awake gathers the scene's KGUIDialog
 * objects and sorts them by unique id, and a KEnumGUIHudDialog value is then used directly as a
 * list index. The dialogs' ids must therefore follow the enum order, and a missing dialog makes an
 * index out of range. Start runs after every Awake and parents each dialog to this HUD's manager.
 * The manager's kIsFocus gates Escape handling, and Enable and Disable set it.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class KGUIHudEvent : KGUIEvents
{	
	
	private KGUIManager kGUIManager;

	private KGUIHudTime kTime;

	private List <KGUIManager> kDialogsToShow = new List <KGUIManager>();

	#region METHODS
	
	public void SetTime(float seconds)
	{
		if (kTime != null)
		{
			kTime.ShowTime(seconds);
		}
	}
	
	public override KGUIManager GetGUIManager()
	{
		return kGUIManager;
	}
	
	void Awake()
	{
		kGUIManager = GetComponent<KGUIManager>();

		// FindObjectsOfType returns only active objects, so a dialog that is inactive at this
		// point is left out and shifts every later index.
		kDialogsToShow.AddRange ((KGUIDialog [])GameObject.FindObjectsOfType (typeof(KGUIDialog)));

		kDialogsToShow.Sort (new SortGUIManagerUniqueIDByAccending ());
		
		kTime = GetComponentInChildren<KGUIHudTime>();
	}

	void Start()
	{
		for (int i = 0; i < kDialogsToShow.Count; i ++)
		{
			((KGUIDialog)kDialogsToShow[i]).SetParent(kGUIManager);
		}
	}

	protected void Update()
	{
		// No pause input is taken once the level is exiting.
		if (kGUIManager != null && !KLevelEvents.kInstance.IsExit())
		{
			if (kGUIManager.kIsFocus && Input.GetKeyDown (KeyCode.Escape))
			{
				// Focus is cleared before pausing, so further Escape presses are ignored until
				// Enable restores it.
				kGUIManager.kIsFocus = false;
				KLevelEvents.kInstance.OnLevelPause();
			}
		}
	}
	
	public override void OnButtonReleased(int buttonid)
	{
		if (buttonid == 0)
		{
			KLevelEvents.kInstance.OnLevelPause();
		}
	}
	
	public KGUIDialog ShowDialog(KEnumGUIHudDialog dialog, float delay)
	{
		// IsShown is checked when the request is made, not when the delay ends; a dialog that is
		// already shown is returned without scheduling anything.
		KGUIDialog toShow = kDialogsToShow[(int)dialog] as KGUIDialog;

		if (toShow != null && toShow.IsShown == false)
		{
			StartCoroutine(ShowDialogAfter(dialog, delay));
		}

		return toShow;
	}

	IEnumerator ShowDialogAfter(KEnumGUIHudDialog dialog, float delay)
	{
		// WaitForSeconds counts scaled time, so while Time.timeScale is 0 the dialog does not
		// open.
		yield return new WaitForSeconds(delay);

		ShowDialog (dialog);
	}
	
	public KGUIDialog ShowDialog(KEnumGUIHudDialog dialog)
	{
		Vector3 hudPos = transform.position;
		
		// Dialogs are placed at the HUD's x and y, with z fixed at -1.
		hudPos.z = -1f;
		
		switch (dialog)
		{
			case KEnumGUIHudDialog.Pause:
				KGUIDialog dialogPause =  kDialogsToShow[(int)KEnumGUIHudDialog.Pause] as KGUIDialog;
				if (dialogPause != null)
				{
					dialogPause.ShowDialog(hudPos);
				}

				return dialogPause;
			case KEnumGUIHudDialog.Complete:
				KGUIDialog dialogComplete =  kDialogsToShow[(int)KEnumGUIHudDialog.Complete] as KGUIDialog;
				if (dialogComplete != null)
				{
					dialogComplete.ShowDialog(hudPos);
				}
				return dialogComplete;
			case KEnumGUIHudDialog.Failed:
				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Failed]).ShowDialog(hudPos);

				KGUIDialog dialogFailed =  kDialogsToShow[(int)KEnumGUIHudDialog.Failed] as KGUIDialog;
				if (dialogFailed != null)
				{
					dialogFailed.ShowDialog(hudPos);
				}

				return dialogFailed;
			case KEnumGUIHudDialog.Achievement:

				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Achievement]).ShowDialog(hudPos);

				KGUIDialog dialogAchievementName =  kDialogsToShow[(int)KEnumGUIHudDialog.Achievement] as KGUIDialog;
				if (dialogAchievementName != null)
				{
					dialogAchievementName.ShowDialog(hudPos);
				}

				return dialogAchievementName;

			// Any other enum value shows nothing and returns null.
			default:
				return null;
		}
	}
	
	public void HideDialog(KEnumGUIHudDialog dialog)
	{
		// Values other than the four listed cases are ignored.
		switch (dialog)
		{
			case KEnumGUIHudDialog.Pause:
				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Pause]).HideDialog();
				break;
			case KEnumGUIHudDialog.Complete:
				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Complete]).HideDialog();
				break;
			case KEnumGUIHudDialog.Failed:
				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Failed]).HideDialog();
				break;
			case KEnumGUIHudDialog.Achievement:
				((KGUIDialog)kDialogsToShow[(int)KEnumGUIHudDialog.Achievement]).HideDialog();
				break;
		}	
	}
	
	//disable
	public override void Disable()
	{
		// Clearing focus makes Update ignore Escape.
		if (kGUIManager != null)
		{
			kGUIManager.kIsFocus = false;
		}
	}
	
	//enable
	public override void Enable()
	{
		// Restoring focus lets Update act on Escape again.
		if (kGUIManager != null)
		{
			kGUIManager.kIsFocus = true;
		}	
	}	
	#endregion
}
