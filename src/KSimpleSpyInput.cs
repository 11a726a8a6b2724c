/*
 * Fills the inherited character input fields from on-screen buttons each frame. Buttons are found
 * once on wake by their scene tags; any that are missing stay null, and their input is never set.
 * Every update clears x, y and the jump and duck flags before reading the buttons, so input lasts
 * only while a button is held. A keyboard variant fills the same fields the same way from the
 * arrow keys and space.
 */
using UnityEngine;

public class KSimpleSpyInput : RaycastCharacterInput {
	protected KGUISimpleButton kLeftButton;
	protected KGUISimpleButton kRightButton;
	protected KGUISimpleButton kDownButton;
	protected KGUISimpleButton kJumpButton;
	
	/// <summary>
	/// Magnitude written to x for a horizontal press; left uses its negative, e.g. 1 gives x = -1.
	/// </summary>
	public float kValueOfForwardPush = 1f;
	public float kValueOfUpwardPush = 1f;
	
	private void Awake () {
		InitButtons();
	}
	
	private void InitButtons() { 
		// FindGameObjectWithTag returns null when no object has the tag, which leaves that button
		// unset.
		GameObject leftButton = GameObject.FindGameObjectWithTag("LEFTBUTTON");
		if(leftButton != null) { 
			kLeftButton = leftButton.GetComponent<KGUISimpleButton>();
		}
		
		GameObject rightButton = GameObject.FindGameObjectWithTag("RIGHTBUTTON");
		if(rightButton != null) { 
			kRightButton = rightButton.GetComponent<KGUISimpleButton>();
		}
		
		GameObject downButton = GameObject.FindGameObjectWithTag("DOWNBUTTON");
		if(downButton != null) { 
			kDownButton = downButton.GetComponent<KGUISimpleButton>();
		}
		
		GameObject jumpButton = GameObject.FindGameObjectWithTag("JUMPBUTTON");
		if(jumpButton != null) { 
			kJumpButton = jumpButton.GetComponent<KGUISimpleButton>();
		}
	}
	
	/// <summary>
	/// Hides all four tagged buttons by deactivating their game objects.
	/// </summary>
	private void DiasbleButton() { 
		GameObject leftButton = GameObject.FindGameObjectWithTag("LEFTBUTTON");
		if(leftButton != null) { 
			leftButton.gameObject.SetActive(false);
		}
		
		GameObject rightButton = GameObject.FindGameObjectWithTag("RIGHTBUTTON");
		if(rightButton != null) { 
			rightButton.gameObject.SetActive(false);
		}
		
		GameObject downButton = GameObject.FindGameObjectWithTag("DOWNBUTTON");
		if(downButton != null) { 
			downButton.gameObject.SetActive(false);
		}
		
		GameObject jumpButton = GameObject.FindGameObjectWithTag("JUMPBUTTON");
		if(jumpButton != null) { 
			jumpButton.gameObject.SetActive(false);
		}
	}
	
	private void Update () {
		OnMobileUpdate();		
	}
	
	/// <summary>
	/// Clearing first means a released button reads as zero or false on this same frame.
	/// </summary>
	protected virtual void OnMobileUpdate() {
		jumpButtonHeld = false;
		jumpButtonDown = false;
		duckButtonHeld = false;
		duckButtonDown = false;
		
		y = 0f;
		x = 0f;
		
		// Horizontal input needs both the left and right buttons; right wins when both are
		// pressed.
		if(kLeftButton != null && kRightButton != null) {
			if(kRightButton.IsPressed()) { 
				x = kValueOfForwardPush;
			}
			else if(kLeftButton.IsPressed()) { 
				x = -kValueOfForwardPush;
			}
		}
		
		if(kDownButton != null) { 
			// Held is set on every pressed frame; Down is set only when IsDown also reports true
			// for that frame.
			if(kDownButton.IsPressed()) { 
				duckButtonHeld = true;
				if(kDownButton.IsDown()) { 
					duckButtonDown = true;
				}
				else {
					duckButtonDown = false;
				}
			}
			else {
				duckButtonDown = false;
			}
		}
		
		// Jump follows the same held and down rules as duck.
		if(kJumpButton != null) { 
			if(kJumpButton.IsPressed()) { 
				jumpButtonHeld = true;
				if(kJumpButton.IsDown()) { 
					jumpButtonDown = true;
				}
				else {
					jumpButtonDown = false;
				}
			}
			else {
				jumpButtonDown = false;
			}
		}
	}
	
	/// <summary>
	/// Keyboard equivalent: right and left arrows steer, with right winning; down ducks and space
	/// jumps. GetKeyDown is true only on the frame a key goes down, which gives the one-frame down
	/// flags.
	/// </summary>
	protected virtual void OnStandaloneUpdate() {
		jumpButtonHeld = false;
		jumpButtonDown = false;
		duckButtonHeld = false;
		duckButtonDown = false;
		
		y = 0f;
		x = 0f;
	
		if(Input.GetKey ("right")) {
			x = kValueOfForwardPush;
		}
		else if (Input.GetKey ("left")) {
			x = -kValueOfForwardPush;
		}
		
		if(Input.GetKey ("down")) {
			duckButtonHeld = true;
			if(Input.GetKeyDown ("down")) {
				duckButtonDown = true;
			}
			else {
				duckButtonDown = false;
			}
		}
		else {
			duckButtonDown = false;
		}
		
		if(Input.GetKey (KeyCode.Space)) {			
			jumpButtonHeld = true;
			if(Input.GetKeyDown (KeyCode.Space)) {
				jumpButtonDown = true;
			}
			else {
				jumpButtonDown = false;
			}
		}
		else {
			jumpButtonDown = false;
		}		
	}
}
