using UnityEngine;

/// <summary>
/// This is the basic class for all the LinkedLists Items.
/// </summary>
public class KGUILinkedListItem : KGUIItem {
	//This are the child element of this LinkedListItem transform.
	[HideInInspector]
	public	Transform[] 		kChildElements;	
	
	//Next and Previous Item - This will be assigned by LinkedLList.
	[HideInInspector]
	public 	KGUIItem 			kNextItem;
	[HideInInspector]
	public 	KGUIItem 			kPrevoiusItem;
	
	private bool 				kPrivateActive 				= false;
	
	/// <summary>
	/// Setting kActive toggles the objects only when the value changes, so repeated writes from the
	/// scroll loops cost nothing.
	/// </summary>
	public bool kActive {
		get {
			return kPrivateActive;
		}
		set {
			if (kPrivateActive != value) {
				kPrivateActive = value;
				
				if (kPrivateActive == true) {			
					Active();
				} else {				
					DeActive();
				}
			}
		}
	}
	
	void Awake () {
		base.Awake();
		
		InitPlatformLevelObject();
		
	}
	
	/// <summary>
	/// Get all the LinkedItem children.
	/// </summary>
	private void InitPlatformLevelObject () {		
		// GetComponentsInChildren also returns this item's own transform. It is collected once in
		// Awake, so children added later are not toggled.
		kChildElements 	= gameObject.GetComponentsInChildren<Transform>();
	}
	
	public override void InitElements() {
		//Nothing to Initalize
	}
	
	private void Active () {	
		if (kChildElements != null) {
			// The toggle is skipped entirely when Awake has not run yet.
			gameObject.active = true;
			
			for (int i = 0; i < kChildElements.Length; i++) {				
				kChildElements[i].gameObject.active = true;
			}
		}
	}
	
	private void DeActive () {		
		if (kChildElements != null) {
			gameObject.active = false;
			
			for (int i = 0; i < kChildElements.Length; i++) {				
				kChildElements[i].gameObject.active = false;
			}
		}
	}
}
