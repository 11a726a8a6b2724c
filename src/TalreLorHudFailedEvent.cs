/*
 * Handles the failed dialog's buttons. Button 0 hides the dialog and reloads the current scene,
 * button 1 asks the level events for the next level and then hides the dialog, and button 2 hides
 * it and loads GameLevelScene. Start finds the dialog, the _message_text TextMesh and the
 * NextButton, then clears the message.
 */
using UnityEngine;

public class TalreLorHudFailedEvent : KGUIEvents
{
	private KGUIDialog kGUIDialog;
	
	private TextMesh kMessageToShow;

	private bool kPreLoaded;
	
	private GameObject kPreloadIcon;

	private KGUISimpleButton kNextButton;

	void Start()
	{
		kGUIDialog = GetComponent<KGUIDialog>();

		kMessageToShow = transform.FindChild("_message_text").GetComponent<TextMesh>();

		kNextButton = transform.FindChild("NextButton").GetComponent<KGUISimpleButton>();

		ShowMessage(string.Empty);
	}
		
	public override void OnButtonReleased(int buttonid)
	{
		// Every button press is ignored while kPreLoaded is true.
		if (kPreLoaded)
		{
			return;
		}
		
		if (buttonid == 0)
		{
			if (kGUIDialog != null)
			{
				kGUIDialog.HideDialog();
			}

			KApplication.kInstance.LoadScene(Application.loadedLevelName);
		}
		else if (buttonid == 1)
		{
			KLevelEvents.kInstance.LoadNextLevel();
			if (kGUIDialog != null)
			{
				kGUIDialog.HideDialog();
			}
		}
		else if (buttonid == 2)
		{
			if (kGUIDialog != null)
			{
				kGUIDialog.HideDialog();
			}
			KApplication.kInstance.LoadScene("GameLevelScene");
		}
	}
	
	public void DisableNextButton(bool state)
	{
		if (kNextButton != null)
		{
			// The disabled flag is changed before InitElements runs, so InitElements sees the new
			// value.
			kNextButton.kIsDiabled = state;
			kNextButton.InitElements();
		}
	}

	public void ShowMessage(string message)
	{
		if (kMessageToShow != null)
		{
			kMessageToShow.text = message;
		}
	}
}
