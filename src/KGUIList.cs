using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIList")]
/// <summary>
/// This is the class which has the basic functionality to arrange KGUIElements vertically or horziontally.
/// It also supports swipze with animation support.
/// </summary>
public class KGUIList : KGUIBaseListElement {

	#region PUBLIC-VARIABLES
	public float					kListWidth					= 100.0f;		// List Width
	public float					kListHeight					= 100.0f;		// List Height
	
	
	public float 	kSliderTouchSensitivity			= 0.0f;		// Touch sensitivity for the Slider.
	public float 	kSliderMouseSensitivity			= 0.0f;		// Mouse sensitivity for the Slider.
	
	public float 	kHorizontalMaxLimit 		= 0.1f;		// The required left distance.
	public float 	kHorizontalMinLimit			= -0.1f;	// The required right distance.
	
	public bool		kIsCircularList				= false;	// Whether its a circular list or not.
	
	public bool		kIsEnabledAutoScroll		= false;	// Whether Automatic scroll is enabled for List or not.
	public bool		kIsHorizintalList			= false;	// Whether the it is horizontal list or not.
	#endregion
	
	#region PRIVATE-VARIABLES
	private bool 	kIsDragenabled     			= false;	// Whether the mouse is draggable inside or not.
	private bool 	kMouseDraggable				= false;	// Is mouse is Dragging. This value inidicate the List is drigging by mouse.
	private float 	kPreviousMousePosition		= 0.0f;		// The idetintifier that indicates whether the invencom is moving or not.
	
	private KGUIListItem[]		kListItems		= null;		// Items of the list.
	private KGUIManager 		kGuiManager		= null;		// Cauched Gui Manger.
	private BoxCollider 		kCollider		= null;		// GUI List Collider.
	
	private float 				kHorizontalPosition;		// Temporarley have the location position of the first item in the list.
	#endregion
	
	// Initialize
	public override void Init () {		
		base.Init();
		kCollider 		= GetComponent<BoxCollider>(); 

		kEvent = transform.root.gameObject.GetComponent<KGUIEvents>();
		
		//Get all available items.
		kListItems 		= GetComponentsInChildren<KGUIListItem>();
		
		kGuiType 		= KGUIType.KGUI_LIST;
		
		InitElements();
		Resize();
	}
	
	/// <summary>
	/// Resize the list width and height.
	/// </summary>
	private void Resize () {
		if (kCollider != null) {
			Vector3 center 	= kCollider.center;
			Vector3 size 	= kCollider.size;
			size.y			= kListHeight / 76.8f;
			size.z			= kListWidth / 76.8f;
			kCollider.size	= size;
			center.y		= -size.y / 2.0f;
			center.z		= size.z / 2.0f;
			kCollider.center= center;
		}
	}
	
	// Update is called once per frame
	void Update () {
		// Drag scrolling runs only while the mouse is held, and never with auto scroll on.
		if (kMouseDraggable && !kIsEnabledAutoScroll) {						
			float speed = GetMousePosition() - kPreviousMousePosition;
			
			// The offset is clamped to the min and max limits, which are in local units.
			kHorizontalPosition = Mathf.Clamp(kHorizontalPosition + (speed * Time.deltaTime * kSliderMouseSensitivity), 
												kHorizontalMinLimit, 
												kHorizontalMaxLimit);
			// This reads item 0 before the null check below, so an empty or missing item array
			// throws here.
			Vector3 position 	= kListItems[0].transform.localPosition;
			
			if (kIsHorizintalList == false) {
				position.y 	= kHorizontalPosition;
			} else {
				// Horizontal lists move along negative z, so that dragging right moves the items
				// right.
				position.z 	= -kHorizontalPosition;
			}
			
			//Move All items.
			if (kListItems != null) {
				for (int i = 0; i < kListItems.Length; i++) {
					
					if (i == 0) {
						this.kListItems[i].transform.localPosition = position;
					} else {
						
						Vector3 itemposition 	= kListItems[i - 1].transform.localPosition;
						
						if (kIsHorizintalList == false) {
							itemposition.y 			-= kListItems[i - 1].kItemHeight / 76.8f;
						} else {
							itemposition.z 			+= kListItems[i - 1].kItemWidth / 76.8f;
						}
						
						kListItems[i].transform.localPosition 	= itemposition;
					}
				}
			}
			
			
			// Sampled after moving, so each frame's speed is the mouse delta since the previous
			// frame.
			kPreviousMousePosition = GetMousePosition();
		}
	}
	
	private float GetMousePosition() {
		if (kIsHorizintalList) {
			return Input.mousePosition.x;
		} else {
			return Input.mousePosition.y;
		}
	}
	
	
	#region Interface - From KGUIElement.	
	/// <summary>
	/// Stacks items from the origin: vertical lists go down y by each previous height, and
	/// horizontal lists go along z by each previous width.
	/// </summary>
	public override void InitElements() {
		//Initalize List Items.
		if (kListItems != null) {
			for (int i = 0; i < this.kListItems.Length; i++) {
				if (i == 0) {
					kListItems[i].transform.localPosition = Vector3.zero;
				} else {
					
					Vector3 position = kListItems[i - 1].transform.localPosition;
					
					if (kIsHorizintalList == false) {
						position.y 			-= kListItems[i - 1].kItemHeight / 76.8f;
					} else {
						position.z 			+= kListItems[i - 1].kItemWidth / 76.8f;
					}
					
					kListItems[i].transform.localPosition 	= position;
					
					
				}
			}
		}
		
		
		
	}
	
	
	
	public void OnMouseDown () {
		OnMousePressed();
	}
	
	private void OnMouseUp () {
		OnMouseReleased();
	}
	
	public override void OnMouseEnter () {
		
	}
	
	public override void OnMouseMove () {
	}
	public override void OnMouseExit () {
	}
	
	public override void OnMousePressed () {
		kMouseDraggable = true;
		
		kIsPressed 		= true;
		
		kPreviousMousePosition = GetMousePosition();
	}
	
	public override void OnMouseReleased () {
		kMouseDraggable = false;
		
		kIsPressed 		= false;	
	}
	
	
	
	#endregion
	#region MOBILE
	public override void onTouchBegan ( Touch touch ) {
	}		

	public override void onTouchMoved ( Touch touch ) {	
		
	}
	
	public override void onTouchEnded( Touch touch, bool isReleasedOutSide) {		
	}
	#endregion
}
