using UnityEngine;


[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIHorizontalSwipeList")]
/// <summary>
/// Implementation of GUI Filps Items for Horizontal scrolling items.
/// </summary>
public sealed class KGUIHorizontalSwipeList : KGUIBaseListElement {
	
	#region FIELDS
	public float					kTouchSensitivity;							// Touch sensitivity for the horizontal List.
	private float 					kInternalTouchSensitivity;					// Internal Touch sensitivity for the horizontal List depends on the screen resolution.
	public float					kMouseSensitivity;							// Mouse sensitivity for the horizontal List.
	private float 						kInternalMouseSensitivity;					// Internal Mouse sensitivity for the horizontal List depens on the screen resolution.
	private float					kScrollIndexSpeed;							// Represent the Index based scrolling speed.	
	private float					kSnapSpeedTimer;							// Timer that indicates the list is snapping one item to its correct position.
	private float					kPreviousSnapPosition;						// Previous positon of the snapping item.
	private int						kScrollIndex;								// Contains the final index that the List wants to scroll		
	
	private int						kScrollPreviousIndex;						// Contains previous Scroll index
	
	public bool						kIsCircularList;							// Whether its a circular list or not.
	public bool						kIsEnabledAutoScroll;						// Whether Automatic scroll is enabled for List or not.
	private bool					kInternalAutoScrollEnabled;					// Internal Variable used to call automatic scroll function
	public bool 					kIsSwipeEnabled;							// Determine whether the List supports swipe or not.
	public bool 					kIsSwipeSnapEnabled;						// Determine whether the Snapping supports for the list.
	
	public bool 					kIsSwiped;									// Restore the swip state.
	
	
	private float 					kPressTimeStart;							// Get the timepressed
	private bool 					kIsDragenabled;     						// Whether the mouse is draggable inside or not.
	private bool 					kMouseDraggable;							// Is mouse is Dragging. This value inidicate the List is drigging by mouse.
	
	
	private float 					kPreviousMousePosition;						// The idetintifier that indicates whether the invencom is moving or not.
	
	private float 					kPreviousTouchPosition;						// Represent the previous touch position
	private float 					kPreviousTouchDirPosition;					// Represent the previous touch direction position
	
	
	public float					kListWidth					= 100.0f;	// The List Width.
	public float					kListHeight					= 100.0f;	// The List Height.
	public float					kScrollSpeed				= 0.5f;		// Initial scroll speed.	
	private float					kSnapDirection				= 1f;		// Snap direction of the List. -1.0f Positive , 1.0f Negative. Default is Negative Direction.
	public float					kSnapGridWidth				= 100f;		// The List Grid Width that identifies one grid width.
	public float					kSnapGridEase				= 1.0f;		// The speed of the snapping.
	public float					kScrollEase					= 1.0f;		// The transition scrolling speed.
	
	private KGUIManager 			kGuiManager;							// Cauched Gui Manger.
	private BoxCollider 			kCollider;								// GUI List Collider.
	
	private float 					kTotalItemsWidth;						// Total-Items-Width of the the List.	
	
	private int 					kTouchFigerId = -1;						// Current Touch finger index id that scrolls the list.
	
	private float					kSpeedFactor				= 1f;		// Swipe SpeedFactor.
	
	private float 					kScreenRatio				= 1.5f;		// Depending the  devices screen resolution will valiod the mouse sensitivity.
	
	public float					kItemOffsetHeight			= 0f;	
	
	public KGUIAlign				kFirstListItemStartAt		= KGUIAlign.KGUI_BOTTOM;
	
	private float 					kHorizontalPosition;
	
	//Mouse Direction.
	private bool  					kIsMouseRight				= true;							// Identify the mouse Moving Direction.
	private KGUIMouseDirection 		kMouseDirection				= KGUIMouseDirection.KGUI_MOUSE_HRIGHT;					// Mouse direction kGUIMouseDirection.
	
	private float					kDragStart;															// Drag Start Position.		
	
	//Touch Direction.
	private bool  					kTouchDirIsRight			= true;											// Identify the Touch Moving Direction.
	private KGUIMouseDirection 		kTouchMoveDirection			= KGUIMouseDirection.KGUI_MOUSE_HRIGHT;			// Touch Direction.
	private float 					kPreviousSpeed;
	
	private float					kSpeedTimer;						// Scroll speed Timer - To increase scroll speed step by step.
	
	
	//Swipe Control
	public KGUISwipeControl			kSwipeControl;						// HorizontalList can store its own swip control.
	
	
	private float 					kDragStartMousePosition;
	private	float 					kStartDragTime;
	private	bool					kStartDrag;
	
	//Navigator.
	public KGUIScrollPageNavigator	kPageNavigator;
	
	//Developer cannot add HorizontalList Items. So, Using root element itself identify them.
	public KGUILinkedListItem[] 	kListItems;
	
	private float 					kMousePositionWhenDirChange;
	
	
	public Transform kRightNavIcon;
	public Transform kLeftNavIcon;
	#endregion
	
	#region Initialize.
	
	public override void Init () {		
		base.Init();
		kMouseDraggable = false;
		kCollider 	= GetComponent<BoxCollider>();
		kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();
		
		if (kGuiManager != null) {
			kEvent = kGuiManager.GetComponent<KGUIEvents>();
		}
		
		
		kGuiType 	= KGUIType.KGUI_LIST;
		
		InitElements();
		Resize();
		
		// Widescreen displays get proportionally higher drag sensitivity. Example: at 1920x1080
		// the ratio is about 1.78, so a sensitivity of 1.5 becomes about 1.78; a 3:2 screen keeps
		// the inspector value unchanged.
		kScreenRatio = (float)Screen.width / (float)Screen.height;
		
		//Identify The scaling distance.
		kInternalMouseSensitivity 	= kMouseSensitivity / 1.5f * kScreenRatio; 
		kInternalTouchSensitivity 	= kTouchSensitivity / 1.5f * kScreenRatio;
		
		// kSwipeControl must be assigned before Init runs, or subscribing to its events throws.
		kSwipeControl.kSwipeEvent 		+= OnTouchSwipe;
		kSwipeControl.kSwipeObjectEvent += OnTouchSwipeObject;
	}
	
	void OnEnable () {
		Reset();
	}
	
	/// <summary>
	/// Puts the list back at page 0 with the first item at its start edge, then relinks and re-lays
	/// out all items from that position. OnEnable and InitElements both call this.
	/// </summary>
	public void Reset () {		
		kSnapDirection			= 1f;
		// A value above 1 keeps the snap branch in Update idle until a swipe or release starts a
		// new snap.
		kSnapSpeedTimer			= 1.1f;
		kScrollIndexSpeed		= 0f;
		
		kIsSwiped  				= false;
		kSpeedFactor			= 1.0f;
		kSpeedTimer				= 0f;
		
		
		kScrollIndex			= 0;
		kScrollPreviousIndex	= kScrollIndex;		
		
		kInternalAutoScrollEnabled = kIsEnabledAutoScroll;
		
		// With auto scroll on, the timer starts at 0, so Update runs one snap pass toward index 0
		// before the list drifts.
		if (kInternalAutoScrollEnabled) {
			kSnapSpeedTimer 	= 0f;
		}
		
		if (kListItems != null) {
			int length 			= kListItems.Length;
			if (length > 0) {
				Vector3 position 	= kListItems[0].transform.localPosition;
				position.z 			= GetFirstItemStartAt();
				kListItems[0].transform.localPosition = position;
			}
		}
		
		InitList();
		
		if (kPageNavigator != null) {			
			kPageNavigator.Reset();
			kPageNavigator.SetIndex(kScrollIndex);
		}
	}
	
	
	/// <summary>
	/// Returns the z offset, in local units, at which the first item rests. 76.8 GUI units make one
	/// local unit, so a 768-wide list gives 10 for bottom and 5 for center.
	/// </summary>
	private float GetFirstItemStartAt () {
		if(kFirstListItemStartAt == KGUIAlign.KGUI_TOP) {
			return 0.0f;
		} else if(kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM) {
			return kListWidth / 76.8f ;
		} else if(kFirstListItemStartAt == KGUIAlign.KGUI_CENTER) {
			return kListWidth / (76.8f * 2);
		} else {
			return 0.0f;
		}
	}	
	
	/// <summary>
	/// The collider spans the list along local z and downward along y from the pivot. The centre is
	/// set to half the size so the box starts at the origin.
	/// </summary>
	private void Resize() {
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
	
	#endregion
	#region MonoBehaviour Functions.
	// Update is called once per frame
	void Update () {
		if (kIsSwipeEnabled) {
			if (kIsSwipeSnapEnabled) {
				// A snap is in progress while the timer is at most 1. The timer rises by
				// kSnapGridEase per second, so an ease of 2 finishes a snap in about half a
				// second.
				if (kSnapSpeedTimer <= 1.0f) {
					
					// Target offset for the page. Example: index 2 with a 768 grid width gives 20
					// local units.
					float calculatedwidth 	= ((float)kScrollIndex * (kSnapGridWidth / 76.8f));
					
					kSnapSpeedTimer 		+= kSnapGridEase * Time.deltaTime;
					
					// Lerps from the negated position where the snap began. The result is
					// negated when applied, so items move toward negative z as the index grows.
					float speed				= Mathf.Lerp(-kPreviousSnapPosition, calculatedwidth, kSnapSpeedTimer);
					
					//Update current navigator.						
					if (kSnapSpeedTimer >= 1.0) {
						
						if (kPageNavigator != null) {
							kPageNavigator.SetIndex(kScrollIndex);
						}
						
						// Forces an exact landing on the target on the last step, so Lerp
						// overshoot or rounding never leaves the list between pages.
						speed = calculatedwidth;
					}
					
					SnapScrollItemByDirection(-1.0f, speed);
				}
				
			} else {
				if (kIsSwiped) {					
					kSpeedTimer 			+= kScrollEase * Time.deltaTime;
					
					// Swipe momentum decays from the swipe's speed factor back to 1 over
					// 1/kScrollEase seconds. The swipe ends once the factor reaches exactly 1.
					float factor 			= Mathf.Lerp(kSpeedFactor, 1.0f, kSpeedTimer);
					
					if (factor == 1.0f) {
						kIsSwiped = false;
					}
					
					ScrollItems(kScrollSpeed, factor);
				}
			}		
		}
		
		//NonSwipe events.
		if (kInternalAutoScrollEnabled && !kIsSwiped) {
			// Auto scroll moves the opposite way to swipe momentum and pauses while a swipe is
			// decaying.
			ScrollItems(-kScrollSpeed ,1.0f);
		}
	}

	void LateUpdate() {
	}
	#endregion
	#region Snap To Index
	/// <summary>
	/// Positions item 0 at direction*positon, clamped between the list end and the start edge. Each
	/// later item is then placed after its previous link, so kListItems must already be linked by
	/// InitList.
	/// </summary>
	private void SnapScrollItemByDirection (float direction, float positon) {			
		
		if (kListItems != null) {
			
			int length 			= kListItems.Length;
			
			if (length > 0) {				
				
				float firstposition = GetFirstItemStartAt();
				
				Vector3 position 	= Vector3.zero;
					
				position.z 			= direction * positon;
				
				// Furthest negative offset, reached when the last item's end meets the list's
				// right edge. If the items are narrower than the list, this bound goes positive.
				float speedlimit	=  (kTotalItemsWidth - kListWidth) / 76.8f;
				
				if (position.z <= -speedlimit) {
					position.z = -speedlimit;
				} else if (position.z >= firstposition) {
					position.z = firstposition;
				}

				kListItems[0].transform.localPosition 	= position;

				//Update all Items locations according to the  device root item.
				for (int i = 1; i < length; i++) {					
					
					Vector3 itempos 		= kListItems[i].kPrevoiusItem.transform.localPosition;
					
					//Add next fresh itemposition.
					itempos.z 		+= kListItems[i].kPrevoiusItem.kItemWidth / 76.8f;
					
					kListItems[i].transform.localPosition 	= itempos;
				}
			}						
			
			//Update The Item States.
			
			int count = kListItems.Length;
			for(int i = 0; i < count; i++) {
				
				KGUILinkedListItem item = kListItems[i];
				
				Vector3 pos 			= item.transform.localPosition;
				
				float width 			= item.kItemWidth / 76.8f;
				
				float itempositionz 	= pos.z + width;
				
				
				// Items more than about 2.5 widths left of the origin, or past three list widths
				// to the right, are deactivated. Items between stay active, leaving a margin so
				// they appear before entering view.
				if (itempositionz <= -(1.5f * width)) {
					item.kActive = false;
				} else if (itempositionz > ((3.0f * kListWidth) / 76.8f)) {
					item.kActive = false;
				} else {
					if (!item.kActive) {
						item.kActive = true;
					}
				}
			}
			
		}
	}
	
	#endregion
	#region Scrolling.
	/// <summary>
	/// Moves the list by speed*speedfactor units per second and returns item 0's new z, or 0 when
	/// there are no items.
	/// </summary>
	private float ScrollItems (float speed, float speedfactor) {			
		
		if (kListItems != null) {			
			
			// Circular mode moves every item freely with no clamp. It relies on the wrap checks
			// below to recycle items that leave either end.
			if (kIsCircularList) {
				
				//Swap Next-Previous Items if they are out of visible area.
				foreach (KGUILinkedListItem item in kListItems) {
					Vector3 pos 			= item.transform.localPosition;
					pos.z 					+= (speed * speedfactor) * Time.deltaTime;
					item.transform.localPosition = pos;
				}	
				
				foreach (KGUILinkedListItem item in kListItems) {
					Vector3 pos 						= item.transform.localPosition;
					float width 						= item.kItemWidth / (76.8f);					
					float itempositionz 				= pos.z + width;			
					
					
					// An item far past the left edge is moved to just after its previous link,
					// which is the rightmost item in the ring.
					if (itempositionz < -(3.0f * width) ) {								
						item.transform.localPosition 	= item.kPrevoiusItem.transform.localPosition + 
															new Vector3(0, 0, item.kPrevoiusItem.kItemWidth / (76.8f));					
					} 				
					
					// An item near the far end is moved to just before its next link. This keeps
					// the ring continuous when scrolling right.
					if (itempositionz >= (kTotalItemsWidth - item.kItemWidth - kItemOffsetHeight) / (76.8f)) {					
						item.transform.localPosition 	= item.kNextItem.transform.localPosition + 
															new Vector3(0, 0, -item.kItemWidth / (76.8f));
					}	
				}
					
			} else {				
				int length 			= kListItems.Length;
				
				if (length > 0) {
					
					float firstposition = GetFirstItemStartAt();
					
					//NonCircular
					Vector3 position 	= kListItems[0].transform.localPosition;
					position.z 			+= (speed * speedfactor) * Time.deltaTime;
					
					float speedlimit	=  (kTotalItemsWidth - kListWidth) / 76.8f;
					
					if (position.z <= -speedlimit) {
						position.z = -speedlimit;
					} else if (position.z >= firstposition) {
						position.z = firstposition;
					}

					kListItems[0].transform.localPosition 	= position;
					
					//Update all Items locations according to the  device root item.
					for (int i = 1; i < length; i++) {					
						
						Vector3 pos 		= kListItems[i].kPrevoiusItem.transform.localPosition;
						
						//Add next fresh itemposition.
						pos.z 				+= kListItems[i].kPrevoiusItem.kItemWidth / (76.8f);
						
						kListItems[i].transform.localPosition 	= pos;
					}
				}						
				
				//Update The Item States.
				
				int count = kListItems.Length;
				for(int i = 0; i < count; i++) {
					
					KGUILinkedListItem item = kListItems[i];
					
					
					Vector3 pos = item.transform.localPosition;
					
					float width = item.kItemWidth / (76.8f);
					
					float itempositionz = pos.z + width;
					
					
					if (itempositionz <= -(1.5f * width)) {
						item.kActive = false;
					} else if (itempositionz > ((3.0f * kListWidth) / 76.8f)) {
						item.kActive = false;
					} else {
						if (!item.kActive) {
							item.kActive = true;
						}
					}
				}
			}			
			// An empty array gives 0.
			return kListItems.Length > 0 ? kListItems[0].transform.localPosition.z : 0;
		}		
		return 0;
	}	
	#endregion
	
	#region List
	/// <summary>
	/// Links items into a ring, where the first item's previous is the last and the last item's
	/// next is the first. It also sums their widths in GUI units and lays each item out after the
	/// one before, starting from item 0's current position.
	/// </summary>
	private void InitList () {		
		kTotalItemsWidth = 0.0f;
		
		if (kListItems != null) {
			int count = kListItems.Length;
			
			for (int i = 0; i < count; i++) {
				
				//Set previous Items
				//Check whether the index is zero of not.
			 	if (i == 0) {
					kListItems[i].kPrevoiusItem = kListItems[count - 1];
				} else {
					int previndex = i - 1;
					if (previndex >= 0) {
						kListItems[i].kPrevoiusItem = kListItems[previndex];
					}
				}					
				
				
				//Set next Items.
				//Check whether the index is last item or not.
				int nextindex = i + 1;
				if (nextindex < count) {
					kListItems[i].kNextItem = kListItems[nextindex];
				}
				
				if (i == (count - 1)) {
					kListItems[i].kNextItem = kListItems[0];
				}
				
				
				//Update total items width.
				kTotalItemsWidth 	+= kListItems[i].kItemWidth;
			}
				
			for (int i = 0; i < count - 1; i++) {								
				
				KGUILinkedListItem item = kListItems[i];
				
				item.kNextItem.transform.localPosition = item.transform.localPosition + 
							new Vector3(0, 0, item.kItemWidth / 76.8f);
				
				
			}
		}
	}

	#endregion
	public override void InitElements() {
		Reset();
	}
	
	public override void OnMouseEnter () {
		
	}
	
	public override void OnMouseMove () {
	}
	#region Snapping.
	/// <summary>
	/// Begins a snap from the current position toward the page found in the swipe direction, where
	/// -1 means the next page and +1 the previous. If no page qualifies, it steps one page from the
	/// previous index, and the result is clamped to the array's bounds.
	/// </summary>
	private void SnapToIndex (float direction) {		
		if (kListItems != null && kListItems.Length > 0) {
			//Configure directio and snapping position.
			kSnapDirection 			= direction;
			kPreviousSnapPosition 	= kListItems[0].transform.localPosition.z;				
			
			//Assign the previous scroll index.
			kScrollPreviousIndex 	= kScrollIndex;
			
			//Find The Scrolling Index.			
			kScrollIndex 			= FindCurrentScrollIndex(direction);
			
			//As if the user swiped too less, we need to use different calculation to find index.
			//Here we are pinpointing the next or previous index directly if swipes are too less.
			if (kScrollIndex == -1) {
				if (direction == -1.0f) {
					kScrollIndex 	= kScrollPreviousIndex ;
					++kScrollIndex;
				} else if (direction == 1.0f) {
					kScrollIndex 	= kScrollPreviousIndex ;
					--kScrollIndex;
				}
			}
				
			//As if the user swiped too less to get another index, we will set nxt or prev params.					
			
			if (kScrollIndex <= 0) {
				kScrollIndex = 0;
			}
			
			if (kScrollIndex >= kListItems.Length) {
				kScrollIndex = kListItems.Length - 1;
			}
			
			kScrollIndexSpeed	= 1f;
			kSnapSpeedTimer		= 0f;
		}
	}
	
	private void ScrollToIndex (float direction) {	
		if (kListItems != null) {
			
			//Check whether its end.
			if (kScrollIndex == 0 && kScrollIndex == kListItems.Length - 1) {
				return;
			}
			
			//Configure direction and snapping position.
			kSnapDirection 			= direction;
			kPreviousSnapPosition 	= kListItems[0].transform.localPosition.z;				
			
			//Assign the previous scroll index.
			kScrollPreviousIndex 	= kScrollIndex;
			
			//Find The Scrolling Index.	
			kScrollIndex 			= FindCurrentScrollIndex(direction);
			
			
			
			// Navigation always steps exactly one page, which overrides the search result above.
			if (direction == -1.0f) {
				kScrollIndex 	= kScrollPreviousIndex ;
				++kScrollIndex;
			} else if (direction == 1.0f) {
				kScrollIndex 	= kScrollPreviousIndex ;
				--kScrollIndex;
			}
			
			if (kScrollIndex <= 0) {
				kScrollIndex = 0;
			}
			
			if (kScrollIndex >= kListItems.Length) {
				kScrollIndex = kListItems.Length - 1;
			}
			
			kScrollIndexSpeed	= 1f;
			kSnapSpeedTimer		= 0f;
		}
	}

	
	/// <summary>
	/// For -1 it returns the index after the first item whose right edge lies inside the list. For
	/// +1 it returns the first item whose left edge lies within one list width to the left of the
	/// origin. It returns -1 when neither is found.
	/// </summary>
	private int FindCurrentScrollIndex (float direction) {		
		int count = kListItems.Length;
		
		float listwidth 	= (kListWidth) / 76.8f;
		
		
		for(int i = 0; i < count; i++) {
			
			if (direction == -1.0f) {				
				float itemwidth = (((kListItems[i].transform.localPosition.z) + 
								(kListItems[i].kItemWidth / 76.8f)));
				if (itemwidth < listwidth && itemwidth >= 0f) {					
					return (i + 1);
				}
			
			} else {
				
				float itemwidth 	 = ((kListItems[i].transform.localPosition.z));
				
				if (itemwidth > (-listwidth) && itemwidth <= 0f) {
					return i;
				}
			} 		
		}				
		
		//The Swipe was too small so itsnot scrolled, so return the same index.
		return -1;
	}
	
	
	/// <summary>
	/// Restarts a snap toward the current index from the current position, so a drag too short to
	/// count as a swipe settles back onto its page.
	/// </summary>
	private void SnapToParentIndex () {		

		if (kListItems != null && kListItems.Length > 0) {
			//Configure directio and snapping position.
			kPreviousSnapPosition 	= kListItems[0].transform.localPosition.z;				
			
			
			
			kScrollIndexSpeed	= 1f;
			kSnapSpeedTimer		= 0f;
			
		}
	}
	#endregion
	#region Swip Control
	public void OnMouseMoveChangeDirection (KGUIMouseDirection direction) {
		kMouseDirection 			= direction;
		
		//Reset Drag.
		kDragStart 					= Input.mousePosition.x;
	}
	
	public void OnSwipeDirectionChanged (KGUIMouseDirection swipedirection, Touch touch) {
		kDragStart 					= touch.position.x;
	}
	
	public void OnTouchSwipe (float deltatime, float deltadistance) {
		kIsSwiped = true;
		
		if (kSwipeControl != null) {
			kSpeedFactor = kSwipeControl.GetSwipeSpeed(deltatime, deltadistance, 10f);
		}
	}
	
	public void OnTouchSwipeObject (KGUISwipeControlEvent e) {
		SnapToIndex(e.kDirectionX);
	}
	#endregion
	
	#region Mouse/****************TOUCH DOWN & UP FUNCTIONS .***********************/
	//Using this function cannot handle the HorizontalList's OnMouseExit. 
	public override void OnMouseExit () {
	}
	
	
	public override void OnMousePressed () {
		kStartDragTime 				= kPressTimeStart = Time.time;
		
		
		kMouseDraggable				= true;
		kInternalAutoScrollEnabled 	= false;	//Disable auto scroll when draging.
		
		//Try for GUI Events.
		kIsPressed 					= true;
		
		
		kIsSwiped					= false;
		kDragStart 					= Input.mousePosition.x;
		kPreviousMousePosition 		= Input.mousePosition.x;
	}
	
	public override void OnMouseReleased () {			
		
		kStartDrag 					= false;
		
		
		float distance = Input.mousePosition.x - kDragStart;
		
		// UpdateEvent reports whether the move counted as a swipe. When it does, the list's swipe
		// handlers have already started the next snap.
		bool swiped = kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_MOUSE_SWIPE, Time.time - kPressTimeStart, distance);
		
		if (!swiped) {
			SnapToParentIndex();
		}
		
		kInternalAutoScrollEnabled	= kIsEnabledAutoScroll; //Enable the previous state back.	
		
		if (!kIsSwipeEnabled) {
			kIsSwiped					= false;
		}			
		kMouseDraggable				= false;
		
		kIsPressed 					= false;
		
		kSpeedTimer					= 0f;
	}

	public override void onTouchBegan ( Touch touch ) {		
		//Check for Touch Swipe.
		if (kTouchFigerId == -1) {
			
			kPressTimeStart				= Time.time;
			
			kDragStart 					= touch.position.x;
			kPreviousTouchPosition 		= touch.position.x;
			kTouchFigerId = touch.fingerId;
			
			kInternalAutoScrollEnabled  = false;
			kIsDragenabled 				= true;
			kIsSwiped					= false;			
		}				
	}
	
	
	
	public override void onTouchMoved ( Touch touch ) {
		
		if (kTouchFigerId == touch.fingerId && kIsDragenabled) {			
				
			//Update Swipe Direction.
			if (kPreviousTouchDirPosition > touch.position.x && kTouchDirIsRight == true) {
				kTouchDirIsRight 		= false;
				OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HRIGHT, touch);
			} else if(kPreviousTouchDirPosition < touch.position.x && kTouchDirIsRight == false) {
				kTouchDirIsRight 		= true;
				OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HLEFT, touch);
			}
			
			ScrollItems(touch.deltaPosition.x * kInternalTouchSensitivity, 1f);
			
			//Update Touch movement direction.
			kPreviousTouchDirPosition = touch.position.x;
			
			
		}
		
		
	}
	
	public override void onTouchEnded( Touch touch, bool isReleasedOutSide) {
		
		if (kTouchFigerId == touch.fingerId) {
			
			float distance = touch.position.x - kDragStart;
			bool swiped = kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_TOUCH_SWIPE, Time.time - kPressTimeStart, distance);
			
			if (!swiped) {
				SnapToParentIndex();
			}
			
			//Disable Swipe.
			if (!kIsSwipeEnabled) {
				kIsSwiped				= false;
			}
			
			kSpeedTimer					= 0f;
			
			kIsDragenabled				= false;
			kTouchFigerId				= -1;
			kInternalAutoScrollEnabled 	= kIsEnabledAutoScroll;
		}
	}
	#endregion
	#region Navigation Functions.
	
	/// <summary>
	/// Button 6 pages back, while button 7 pages forward. The matching arrow icon shrinks while
	/// held and returns to full size on release.
	/// </summary>
	public override void OnGuiNavigationEvent (int button, bool state) {
		if (state) {		
			if (button == 6) {			
				ScrollToIndex(1f);
				
				if (kLeftNavIcon) {
					kLeftNavIcon.localScale = new Vector3(0.85f, 0.85f, 0.85f);
				}
				
				
			} else if (button == 7) {	
				ScrollToIndex(-1f);
				
				if (kRightNavIcon) {
					kRightNavIcon.localScale = new Vector3(0.85f, 0.85f, 0.85f);
				}
			}
		} else {
			
			if (button == 6) {			
				if (kLeftNavIcon) {
					kLeftNavIcon.localScale = new Vector3(1f, 1f, 1f);
				}		
				
			} else if (button == 7) {			
				if (kRightNavIcon) {
					kRightNavIcon.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
	}
	#endregion
		
	#region GUI 
	public override void OnGuiEnter () {
		
	}
	
	public override void OnGuiExit () {
		
	}
	
	public override void OnGuiReleased () {
		
	}
	
	public override void OnGuiPressed () {
		
	}
	#endregion
}
