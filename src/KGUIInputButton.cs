using UnityEngine;

//This is the input button for mobile devices.
public class KGUIInputButton : KGUIElement {
	
	#region Private Variables.
	//Whether the button is down or not.
	private	bool 					kIsDown;
	/// <summary>
	/// Both positions are kept but never read in the shown code.
	/// </summary>
	private Vector3 				kPosition				= Vector3.zero; 
	private Vector3 				_kPosition				= Vector3.zero;
	#endregion
	
	// Use this for initialization
	void Awake () {		
		kGuiType = KGUIType.KGUI_INPUT_BUTTON;		
		InitElements();		
	}
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	public override void InitElements () {		
		
	}	
	
	public override void OnMouseEnter () {
		
	}
	
	public override void OnMouseMove () {
		
	}
	
	public override void OnMouseExit () {
		
	}
	
	//Used for Editor only.
	public override void OnMousePressed () {
		
	}
	
	public override void OnMouseReleased () {
		
	}
	
	public override void onTouchBegan ( Touch touch ) {
		kIsPressed	= true;		
	}
	
	public override void onTouchMoved ( Touch touch ) {
		
	}
	
	public override void onTouchEnded( Touch touch, bool isReleasedOutSide) {			
		kIsPressed	= false;
		
		// The result is unused.
		string screentype = (isReleasedOutSide == true ? "OutSide" : "InSide");
	}
}
