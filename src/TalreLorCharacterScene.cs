/*
 * Runs the character selection screen. Start reads each button's lock flag from the environment
 * key "character" + index, sets its toggle to Locked, Selected or Normal, and shows only the
 * stored character's model and name. Releasing an unlocked button stores it as CharacterID and
 * refreshes every toggle. Releasing a locked one opens the shared message dialog. A confirmed
 * unlock comes back through OnDialogEvent and UnLockPlayer, which clears the lock, deducts keys
 * and saves. The button list, the toggle list and kCharacterList are all addressed by the same
 * index.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Carries the id of the player being unlocked through the confirm dialog, so OnDialogEvent knows
/// which player to unlock.
/// </summary>
public sealed class PlayerExtraData : KGUIMessageDialogExtraData {
	public int kPlayerId = -1;  
	
	public PlayerExtraData(int playerid){
		kPlayerId = playerid;
	}
} 



public class TalreLorCharacterScene : KGUIEvents {
	
	/// <summary>
	/// Both lock constants are unused below; the lock state comes from the environment bools
	/// instead.
	/// </summary>
	private const int _PLAYER_LOCKED = 0;
	private const int _PLAYER_UNLOCKED = 1;
	
	/// <summary>
	/// Models indexed like the buttons. SetCharacterModalState skips null entries and indexes
	/// outside the array.
	/// </summary>
	public Transform[] kCharacterList;
	
	private KGUICameraTween kCameraTween;
	private KGUIManager kThisManager;
	
	private KGUIMessageDialog kGUIMessageDialog;
	
	private TextMesh kNameOfSpyText;
	
	private List<KGUIElement> kCharacterButtons = new List<KGUIElement>();
	/// <summary>
	/// Holds one toggle per character button, in the same sorted order, so index i in both lists
	/// refers to the same character.
	/// </summary>
	private List<KGUICharacterToggleEvent> kCharacterToggleStateButton = new List<KGUICharacterToggleEvent>();
	
	private KGUIKey kGUIKey;
	
	public void Start () {
		kThisManager = GetComponent<KGUIManager>();
		kCameraTween = FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
		
		kGUIMessageDialog = FindObjectOfType(typeof(KGUIMessageDialog)) as KGUIMessageDialog;
		kGUIKey = GetComponentInChildren<KGUIKey>();
		
		kNameOfSpyText = transform.FindChild("_character_big_frame/_spy_name_text").GetComponent<TextMesh>();
		
		kCharacterButtons.AddRange(GetComponentsInChildren<KGUICharacterButton>());
		// Sorting by element id makes the list index match the id. UnLockPlayer and
		// OnButtonReleased rely on this, because they index the list directly with an id.
		kCharacterButtons.Sort(new SortGUIElementIDByAccending());
		kCharacterToggleStateButton.Clear();
		
		
		// Read once, before the loop, so exactly one unlocked button is marked Selected.
		int characterid = GetCharacterID();
		for (int i=0; i<kCharacterButtons.Count; i++){
			KGUICharacterButton button = kCharacterButtons[i] as KGUICharacterButton;
			if (button!=null){
				
				KGUICharacterToggleEvent toggle = button.GetComponent<KGUICharacterToggleEvent>();
				kCharacterToggleStateButton.Add(toggle);
				string key = "character" + i.ToString();
				
				//locked or unlocked the player	
				bool value = KApplication.kInstance.GetEnvironment().GetBool(key);
				// A true stored value means locked. UnLockPlayer writes false to unlock.
				button.SetLocked(value);
				button.InitElements();
				
				// Locked takes priority over selection. If the stored CharacterID points at a
				// locked character, no button is marked Selected and no model is shown.
				if (button.IsLocked()){
					toggle.SetState(KEnumLockButtonState.Locked);
					SetCharacterModalState(i, false);
				}else{
					if (characterid == i){
						toggle.SetState(KEnumLockButtonState.Selected);
						SetCharacterModalState(i, true);
					}else{
						toggle.SetState(KEnumLockButtonState.Normal);
						SetCharacterModalState(i, false);
					}
				}
			}
		}
		
		
		
		SetCharacterName(characterid);
		
		if (kGUIKey!=null){
			int numberofkey = KApplication.kInstance.GetEnvironment().GetInterger("Keys");
			// Stored key counts of zero or below are shown as 0.
			numberofkey = (numberofkey <= 0) ? 0:numberofkey;
			kGUIKey.SetKeyCount(numberofkey);
		}
		
	}
	
	protected void Update(){
		if (kThisManager!=null && kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape)){ 
			kThisManager.kIsFocus = false;
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(4, 0);
		}
	}
	
	
	/// <summary>
	/// Reuses the single dialog found in the scene. The dialog is placed at this object's x and y
	/// with z replaced by depth. Returns null when no dialog exists, and callers check for that.
	/// </summary>
	public KGUIMessageDialog ShowMessageDialog(KGUIManager parent, string title, string message, KEnumGUIMessageDialog type, float depth = -1.0f)
	{
		if (kGUIMessageDialog!=null){
			Vector3 position = transform.position;
			position.z = depth;
			kGUIMessageDialog.SetParent(parent);
			kGUIMessageDialog.ShowDialog(position, title, message, type);
			return kGUIMessageDialog;
		}
		return null;
	}
	
	
	/// <summary>
	/// Shows a Yes/No confirmation when the keys cover the cost, otherwise an Ok notice. Request id
	/// 1 marks the confirmation and 0 the notice, and OnDialogEvent branches on these ids. Example:
	/// 4 keys and a cost of 3 gives the confirmation; 2 keys gives the notice.
	/// </summary>
	public void ShowPlayerUnLockUI(int playerid){
		
		int numberofkey = GetAvailableKeys();
		int unlockvalue = GetUnlockValue(playerid);
		// If no button has this id, GetUnlockValue returns -1. Any key count of zero or more meets
		// that, so the confirmation is shown.
		if (numberofkey >= unlockvalue){
			KGUIMessageDialog message;
			message = ShowMessageDialog(kThisManager, "Message", "Are you sure want to \n unlock new player?", KEnumGUIMessageDialog.YesOrNo, -3.0f);
			if (message!=null){
				message.SetMessageFontSize(0.15f);
				message.SetRequestId(1);
				message.SetExtraData(new PlayerExtraData(playerid));
				message.OnButtonReleasedEvent = OnDialogEvent;
			}
		}else{
			KGUIMessageDialog message = ShowMessageDialog(kThisManager, "Message", "Not enough key to \n unlock the player", KEnumGUIMessageDialog.Ok, -3.0f);
			if (message!=null){
				message.SetMessageFontSize(0.15f);
				message.SetRequestId(0);
				message.OnButtonReleasedEvent = OnDialogEvent;
			}
		}
	}
	
	private int GetAvailableKeys()
	{
		int numberofkey = KApplication.kInstance.GetEnvironment().GetInterger("Keys");
		numberofkey = (numberofkey <= 0) ? 0:numberofkey;
		return numberofkey;
	}
	
	/// <summary>
	/// Only button 0 of the confirmation (request 1) has an effect. The Ok notice (request 0) does
	/// nothing when closed.
	/// </summary>
	private void OnDialogEvent(int buttonId, int requestId, KGUIMessageDialogExtraData data){
		if (requestId == 0){
			if (buttonId == 0 && data!=null){
					
			}
		}else if (requestId == 1){
			
			if (buttonId == 0 && data!=null){
				UnLockPlayer(((PlayerExtraData)data).kPlayerId);
			}
		}
	}
	
	/// <summary>
	/// Searches by kId, not by position. Returns -1 when no button matches.
	/// </summary>
	private int GetUnlockValue(int playerid)
	{
		for (int i=0; i<kCharacterButtons.Count; i++){
			KGUICharacterButton button = kCharacterButtons[i] as KGUICharacterButton;
			if ( button.kId == playerid ){
				return button.GetUnLockCount();
			}
		}
		return -1;
	}
	
	private void UnLockPlayer(int playerid){
		if (KApplication.kInstance.IsValid()){
			// Indexes the button list directly with the id, which matches only because of the
			// ascending sort in Start.
			if (playerid >= 0 && playerid < kCharacterButtons.Count ){
				KGUICharacterButton button = kCharacterButtons[playerid] as KGUICharacterButton;
				string key = "character" + playerid.ToString();
				KApplication.kInstance.GetEnvironment().SetBool(key, false);
				button.SetLocked(false);
				button.InitElements();
				
				if (playerid >= 0 && playerid < kCharacterToggleStateButton.Count){
					kCharacterToggleStateButton[playerid].SetState(KEnumLockButtonState.Normal);
				}
				
				//deduct the key
				int numberofkey = KApplication.kInstance.GetEnvironment().GetInterger("Keys");
				// Example: 5 keys with a cost of 3 leaves 2. Any result below zero is stored as 0,
				// so the count never goes negative.
				numberofkey -= button.GetUnLockCount();
				numberofkey = (numberofkey <= 0) ? 0:numberofkey;
				KApplication.kInstance.GetEnvironment().SetInteger("Keys", numberofkey);
				
				if (kGUIKey!=null){
					kGUIKey.SetKeyCount(numberofkey);
				}
				
				// Saves after the lock flag and key count are both written, so both changes
				// persist together.
				KApplication.kInstance.Save();
				
			}
		}
	
	}
	
	private void SetCharacterModalState(int characterid, bool state)
	{
		if (characterid >= 0 && characterid < kCharacterList.Length && kCharacterList[characterid]!=null ){
			kCharacterList[characterid].gameObject.SetActive(state);
		}
	}
	
	private int GetCharacterID(){
		int characterid = 0;
		characterid = KApplication.kInstance.GetEnvironment().GetInterger("CharacterID");
		// A stored value of -1 falls back to character 0; any other value is used as it is.
		characterid = (characterid == -1) ? 0:characterid;
		return characterid;
	}
	
	private void SetCharacterName(int characterid){
		// The name is copied from the button's kName. The call is skipped when the id is out of
		// range or the text mesh was not found.
		if (characterid >= 0 && characterid < kCharacterButtons.Count && kCharacterButtons[characterid]!=null && kNameOfSpyText!=null){
			kNameOfSpyText.text = kCharacterButtons[characterid].kName;
		}
	}
	
	public override void OnButtonPressed(int buttonid){
	}
	
	public override void OnButtonReleased(int buttonid){
		// Button 99 is the back button. Any other id is treated as a character index.
		if (buttonid == 99){
			kCameraTween.FadeOutCamera(1.0f);
			kCameraTween.MoveGui(4, 0);
		}else if (buttonid >= 0 && buttonid < kCharacterToggleStateButton.Count ){
			
			KGUICharacterButton checkbutton = kCharacterButtons[buttonid] as KGUICharacterButton;
			// A locked character only opens the unlock prompt. The return leaves the current
			// selection and the stored CharacterID unchanged.
			if (checkbutton!=null && checkbutton.IsLocked()){
				ShowPlayerUnLockUI(checkbutton.kId);
				return;
			}
			
			// The choice is written before the refresh loop. Locked entries are forced to Locked,
			// the chosen one becomes Selected with its model and name, and the rest become Normal
			// with their models hidden.
			KApplication.kInstance.GetEnvironment().SetInteger("CharacterID", buttonid);
			for (int i=0; i<kCharacterToggleStateButton.Count; i++){
				
				KGUICharacterButton button = kCharacterButtons[i] as KGUICharacterButton;
				if (button!=null && button.IsLocked()){
					kCharacterToggleStateButton[i].SetState(KEnumLockButtonState.Locked);
					continue;
				}
				
				if (i!=buttonid){
					if (kCharacterToggleStateButton[i]!=null){
						kCharacterToggleStateButton[i].SetState(KEnumLockButtonState.Normal);
						SetCharacterModalState(i, false);
					}
				}else{
					kCharacterToggleStateButton[i].SetState(KEnumLockButtonState.Selected);
					SetCharacterModalState(i, true);
					
					SetCharacterName(buttonid);
				}
			}
		}
	}
}
