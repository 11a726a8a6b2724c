using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIVerticalSwipeList")]
public class KGUIVerticalSwipeList : KGUIBaseListElement
{
	/// <summary>
	/// Fiels : The touch sensitivity of the swipe.
	/// </summary>
	public float kTouchSensitivity; 
	/// <summary>
	/// Fiels : The runtime value of  the kTouchSensitivity
	/// </summary>
	private float kInternalTouchSensitivity;
	/// <summary>
	/// Fields : The mouse sensitivity of the mouse drag / mouse wheel.
	/// </summary>
	public float kMouseSensitivity; 
	/// <summary>
	/// Fields : The run time value of the kMouseSensitivity
	/// </summary>
	public float kInternalMouseSensitivity;
	/// <summary>
	/// Fields : Is this list endless rollforward,rolbackword....
	/// </summary>
	public bool kIsCircularList;
	/// <summary>
	/// Fields : Is this list automatically scrolling(will no scrolling with mouse,touch events).
	/// </summary>
	public bool kIsEnabledAutoScroll;
	/// <summary>
	/// Fields : The run time value of kIsEnabledAutoScroll
	/// </summary>
	private bool kInternalAutoScrollEnabled;
	/// <summary>
	///  Fields : Can the lists elements swipe.
	/// </summary>
	public bool kIsSwipeEnabled; 
	/// <summary>
	/// Fields : Is the element in swipe state.
	/// </summary>
	private bool kIsSwiped;
	/// <summary>
	/// Fields : time when the press occurred.
	/// </summary>
	private float kPressTimeStart; 
	/// <summary>
	/// Fields : drag enabled.
	/// </summary>
	private bool kIsDragenabled; 
	/// <summary>
	/// Fields : is the mouse draggable.
	/// </summary>
	private bool kMouseDraggable; 
	/// <summary>
	/// Fields : Position of the mouse on the previous frame.
	/// </summary>
	private float kPreviousMousePosition; 
	/// <summary>
	/// Fields : Position of the mouse touch on previous frame
	/// </summary>
	private float kPreviousTouchPosition; 
	/// <summary>
	/// Fields : Reference to the kGUI manager.
	/// </summary>
	private KGUIManager kGuiManager; 
	/// <summary>
	/// Fields : reference to the box collider attached to this gameobject.
	/// </summary>
	private BoxCollider kCollider; 
	/// <summary>
	/// Field : Total height of all the list items
	/// </summary>
	private float kTotalItemsHeight; 
	/// <summary>
	/// Offset of each item height.
	/// </summary>
	public float kItemOffsetHeight; 
	/// <summary>
	/// Field : horizontal position of the element
	/// </summary>
	private float kHorizontalPosition;
	/// <summary>
	/// Field : value of drag start
	/// </summary>
	private float kDragStart; 
	/// <summary>
	/// Field : vlaue of previous speed
	/// </summary>
	private float kPreviousSpeed; 
	/// <summary>
	/// Field : value of the speed timer
	/// </summary>
	private float kSpeedTimer;
	#region Speed Events
	/// <summary>
	/// Reference to the swipecontrol event class.
	/// </summary>
	public KGUISwipeControl kSwipeControl; 
	#endregion

	private float kDragStartMousePosition;
	/// <summary>
	/// Start time of the drag.
	/// </summary>
	private float kStartDragTime; 
	/// <summary>
	/// Field : bool value set when first time drag started.
	/// </summary>
	private bool kStartDrag;
	
	/// <summary>
	/// References to all the Internal items that are part of this list.
	/// </summary>
	public KGUILinkedListItem[] kListItems;
	
	/// <summary>
	/// Transformation matrix of this list.
	/// </summary>
	public Matrix4x4 matrix = Matrix4x4.identity;
	#region Public Fields

	/// <summary>
	/// Enumeration of the first item alignment when start, like start at bottom, top and center.
	/// </summary>
	public KGUIAlign kFirstListItemStartAt = KGUIAlign.KGUI_BOTTOM;

	/// <summary>
	/// width of this list.
	/// </summary>
	public float kListWidth = 100f; 
	/// <summary>
	/// height of this list.
	/// </summary>
	public float kListHeight = 100f;
	
	/// <summary>
	/// scrolling speed of the items
	/// </summary>
	public float kScrollSpeed = 0.5f; 
	/// <summary>
	/// The value that limits the speed of swipe, this is helpful for the easeOutUnity.
	/// </summary>
	public float kScrollEase = 1f; 
	#endregion
	#region Private Field

	/// <summary>
	/// The touch figer identifier.
	/// </summary>
	private int kTouchFigerId = -1;
	/// <summary>
	/// The speed factor that difines the out easing function.
	/// </summary>
	private float kSpeedFactor = 1f;
	/// <summary>
	/// The screen ratio.
	/// </summary>
	private float kScreenRatio = 1.5f;
	#endregion
	#region Private Fields when the mouse change directiion

	//vertical mouse events
	private bool kIsMouseRight = true;
	private KGUIMouseDirection kMouseDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;

	#endregion

	#region Touch Events when the touch change direction
	//touch events when changing direction
	private bool kTouchDirIsRight = true;
	private KGUIMouseDirection kTouchMoveDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;
	#endregion


	/// <summary>
	/// Field : mouse posiiton start when the dirchange event happens
	/// </summary>
	private float kMousePositionWhenDirChange;

	/// <summary>
	/// Field : The touch position when enters the button
	/// </summary>
	private float kPreviousTouchDirPosition;
	
	 /// <summary>
	/// Pause the list when firstone gets activate.
	/// </summary>
	[HideInInspector]
	public bool kPause;

	#region Overloaded Methods
	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();
		kMouseDraggable = false;
		kCollider = GetComponent<BoxCollider>();
		kGuiManager = this.transform.root.gameObject.GetComponent<KGUIManager>();
		if(kGuiManager != null)
			kEvent = kGuiManager.GetComponent<KGUIEvents>();
		kGuiType = KGUIType.KGUI_LIST;

		//items initialization
		InitElements();

		//do resize on resolution
		Resize();

		// The ratio is read once here, so later resolution changes do not update the sensitivities
		// below.
		kScreenRatio = (float)Screen.width/(float)Screen.height;
		//value caculation
		kInternalMouseSensitivity = (kMouseSensitivity/1.5f*kScreenRatio);
		kInternalTouchSensitivity = (kTouchSensitivity/1.5f*kScreenRatio);
		//rise event 
		if(kSwipeControl != null)
			kSwipeControl.kSwipeEvent += OnTouchSwipe;
		
		// A zero matrix cannot be inverted, so it is replaced with identity (whose inverse is
		// itself).
		if(matrix == Matrix4x4.zero)
		{
			matrix = Matrix4x4.identity.inverse;
		}
	}
	/// <summary>
	/// Start this instance.
	/// </summary>
	
	public void Start ()
	{
		Resize();
	}


	private void OnEnable()
	{
		// Each time the list is enabled, swipe and auto-scroll state are restored and the items
		// are relinked.
		Reset();
	}

	/// <summary>
	/// Places the first item at its start alignment, then rebuilds the links and the positions of
	/// the other items from it.
	/// </summary>
	public void Reset()
	{
		kIsSwiped = false;
		kSpeedFactor = 1f;
		kSpeedTimer = 0f;
		// The inspector auto-scroll value is restored, since presses and touches switch the
		// runtime copy off.
		kInternalAutoScrollEnabled = kIsEnabledAutoScroll;

		if(kListItems != null)
		{
			int length = kListItems.Length;
			if(length > 0)
			{
				Vector3 pos = kListItems[0].transform.localPosition;
				pos.y = GetFirstItemStartAt();
				kListItems[0].transform.localPosition = pos;
			}
		}
		InitList();
	}


	/// <summary>
	/// Returns the local y of the first item: 0 for top, and a downward offset for bottom or
	/// center. The center offset is half the bottom one, e.g. kListHeight 153.6 gives -2 or -1.
	/// </summary>
	private float GetFirstItemStartAt()
	{
		if(kFirstListItemStartAt == KGUIAlign.KGUI_TOP)
		{
			return 0f;
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM)
		{
			return -(kListHeight/76.8f);
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_CENTER)
		{
			return -(kListHeight/153.6f);
		}
		// Any other alignment falls back to the top position.
		return 0f;
	}

	/// <summary>
	/// Resize Boundaries of this list.
	/// </summary>
	private void Resize()
	{
		if(kCollider != null)
		{
			// The collider is given half the element bound size, while its center matches the
			// bound center.
			kCollider.size = kBoundOfTheElement.size/2f;
			kCollider.center = kBoundOfTheElement.center;
		}
	}
	
	/// <summary>
	/// Update this instance.
	/// </summary>
	void Update()
	{
		if(kPause)
			return;
		
		//update incrementer
		if(kIsSwipeEnabled && kIsSwiped)
		{
			// kScrollEase sets how fast the swipe boost decays. With ease 1, the factor reaches 1
			// after one second.
			kSpeedTimer += kScrollEase * Time.deltaTime;
			// The speed factor goes linearly from the swipe speed to 1. Once the timer reaches 1,
			// Lerp returns exactly 1, which ends the swipe.
			float speedfactor = Mathf.Lerp(kSpeedFactor,1.0f,kSpeedTimer);
			//ease out function - so the elements 
			if(speedfactor == 1.0f)
			{
				kIsSwiped = false;
			}
			//scroll parent
			ScrollItems(kScrollSpeed,speedfactor);
		}
		// Auto-scroll runs only when no swipe boost is active, so the two speeds are never applied
		// in the same frame.
		if(kInternalAutoScrollEnabled && !kIsSwiped)
		{
			ScrollItems(kScrollSpeed,1f);
		}
	}
	
	/// <summary>
	/// Raises the late update event.
	/// </summary>
	void LateUpdate()
	{
	}


	#endregion

	#region Public Methods
	/// <summary>
	/// Scrolls the items.
	/// </summary>
	/// <param name="speed">Speed.</param>
	/// <param name="speedfactor">Speedfactor for easing</param>
	private void ScrollItems(float speed,float speedfactor)
	{
		if(kListItems !=null)
		{

			//for ciruclar list
			if(kIsCircularList)
			{
				foreach(KGUILinkedListItem item in kListItems)
				{
					Vector3 pos = item.transform.localPosition;
					// All items move first, so the wrap checks below see this frame's positions.
					pos.y += speed*speedfactor *Time.deltaTime;
					item.transform.localPosition = pos;
				}
				
				foreach(KGUILinkedListItem item in kListItems)
				{
					Vector3 pos = item.transform.localPosition;
					// Heights are divided by 76.8 to get local units, e.g. an item height of 153.6
					// becomes 2.
					float height = (item.kItemHeight)/76.8f;
					float tmp = pos.y + height;
					// An item more than one own height above zero is placed directly below its
					// previous item.
					if(tmp>=height*2f)
					{
						item.transform.localPosition =(item.kPrevoiusItem).transform.localPosition + new Vector3(0,(-(item.kPrevoiusItem.kItemHeight)/76.8f),0f);
					}
					// An item past the total height of the others moves directly above its next
					// item.
					if(tmp <= -((kTotalItemsHeight-item.kItemHeight-kItemOffsetHeight)/76.8f))
					{
						item.transform.localPosition = item.kNextItem.transform.localPosition + new Vector3(0,((item.kItemHeight)/76.8f),0f);
					}
				}
			}
			//for normal list that contains n-number of elemnts
			else
			{
				int length = kListItems.Length;
				if(length > 0)
				{
					float itemStartAtHeight = GetFirstItemStartAt();
					Vector3 pos = kListItems[0].transform.localPosition;
					pos.y += speed *speedfactor*Time.deltaTime;
					// The top limit is the amount by which the content is taller than the view. If
					// the content is shorter, this value can fall below the start position, and
					// then the start position is used instead.
					float onLastItemPosition = Mathf.Max((kTotalItemsHeight - kListHeight)/76.8f, itemStartAtHeight);
					if(pos.y >= onLastItemPosition)
					{
						pos.y = onLastItemPosition;
					}
					else if(pos.y < itemStartAtHeight)
					{
						pos.y = itemStartAtHeight;
					}
					kListItems[0].transform.localPosition = pos;
					
					// Only item 0 is moved directly; each following item is stacked one
					// previous-item height below its predecessor.
					for(int i=1;i< length ;i++)
					{
						 Vector3 itempos = kListItems[i].kPrevoiusItem.transform.localPosition;
						 itempos.y -= kListItems[i].kPrevoiusItem.kItemHeight/76.8f;
						kListItems[i].transform.localPosition = itempos;	
					}
				}
				// Items above the top or below the list height are deactivated, so only the
				// visible ones show.
				for(int i=0;i<kListItems.Length;i++)
				{
					KGUILinkedListItem item = kListItems[i];
					Vector3 pos = item.transform.localPosition;
					float height = (item.kItemHeight)/76.8f;
					float tmp = pos.y + height;
					if(tmp>=height*2f)
					{
						item.kActive = false;
					}
					else if(tmp <= -((kListHeight)/76.8f))
					{
						item.kActive = false;
					}
					else
					{
						if(!item.kActive)
							item.kActive = true;
					}
						
				}
			}
		}
	}

	/// <summary>
	/// Inits the list.
	/// </summary>
	private void InitList()
	{
		// The total is rebuilt from scratch on each call, so calling Reset again does not add
		// heights twice.
		kTotalItemsHeight = 0f;
		if(kListItems != null){
			//link the items in circular manner
			int length = kListItems.Length;
			// The items are linked into a ring: the first item's previous is the last, and the
			// last item's next is the first. A single item links to itself.
			for(int i=0; i<length; i++)
			{
				if(i == 0)
				{
					kListItems[i].kPrevoiusItem = kListItems[length-1];	
				}
				else
				{
					int prev = i -1;
					if(prev >= 0)
					{
						kListItems[i].kPrevoiusItem = kListItems[prev];
					}
				}
				
				int nextItem = i + 1;
				if(nextItem < length)
				{
					kListItems[i].kNextItem = kListItems[nextItem];
				}
				
				if(i == (length -1))
				{
					kListItems[i].kNextItem = kListItems[0];	
				}
				kTotalItemsHeight += kListItems[i].kItemHeight; 
			}	
			
			// Positions are laid out top-down from item 0, so item 0 must be placed before this
			// loop runs.
			for(int i = 0;i<length-1;i++)
			{
				KGUILinkedListItem item = kListItems[i];
				item.kNextItem.transform.localPosition = item.transform.localPosition + new Vector3(0,-(item.kItemHeight)/76.8f, 0);
			}
		}
	}

	public override void InitElements()
	{
		//do stuff before the item started placement..
		Reset();
	}

	#endregion

	#region Touch Methods
	
	public void OnMouseDown()
	{
		//send event
		OnMousePressed();
	}
	
	/// <summary>
	/// Raises the mouse up event.
	/// </summary>
	void OnMouseUp()
	{
		OnMouseReleased ();
	}
	/// <summary>
	/// Raises the mouse enter event.
	/// </summary>
	public override void OnMouseEnter ()
	{
	}
	
	/// <summary>
	/// Raises the mouse move event.
	/// </summary>
	public override void OnMouseMove ()
	{
		
	}

	/// <summary>
	/// Raises the mouse move change direction event.
	/// </summary>
	/// <param name="direction">KGUI Mouse movement direction.(KGUI_MOUSE_HRIGHT,KGUI_MOUSE_HLEFT,KGUI_MOUSE_VDOWN,KGUI_MOUSE_VUP)</param>
	public void OnMouseMoveChangeDirection(KGUIMouseDirection direction)
	{
		// mouse direction
		this.kMouseDirection = direction;
		// we always needs postion y
		this.kDragStart = Input.mousePosition.y;
		//save start time
		this.kStartDragTime = this.kPressTimeStart = Time.time;
	}

	/// <summary>
	/// Raises the touch swipe event.
	/// </summary>
	/// <param name="deltatime">Deltatime.</param>
	/// <param name="deltadistance">Deltadistance.</param>
	public void OnTouchSwipe(float deltatime,float deltadistance)
	{
		// The swipe speed becomes the starting factor that Update eases back toward 1.
		this.kIsSwiped = true;
		//we call our parents method right now.
		if(kSwipeControl!=null)
		{
			// With no swipe control assigned, the previous kSpeedFactor is kept.
			kSpeedFactor = kSwipeControl.GetSwipeSpeed(deltatime,deltadistance,10f);
		}
	}

	/// <summary>
	/// Raises the mouse exit event.
	/// </summary>
	public override void OnMouseExit ()
	{
	}
	
	/// <summary>
	/// Raises the mouse pressed event.
	/// </summary>
	public override void OnMousePressed ()
	{
		kStartDragTime = kPressTimeStart = Time.time;
		kMouseDraggable = true;
		//disable autoscroll
		kInternalAutoScrollEnabled = false;
		kIsPressed = true;
		kIsSwiped = false;
		kDragStart = Input.mousePosition.y;
		kPreviousMousePosition = Input.mousePosition.y;

	}
	
	/// <summary>
	/// Raises the mouse released event.
	/// </summary>
	public override void OnMouseReleased ()
	{
		kStartDrag = false;
		// The press duration and the vertical distance are reported, so the swipe control can
		// raise OnTouchSwipe.
		if(kSwipeControl != null)
			kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_MOUSE_SWIPE,Time.time - kPressTimeStart,Input.mousePosition.y - kDragStart);
		kInternalAutoScrollEnabled = kIsEnabledAutoScroll;
		if(!kIsSwipeEnabled)
		{
			kIsSwiped = false;
		}
		kMouseDraggable = false;
		kIsPressed = false;
		// The timer is reset so a new swipe eases from its full speed.
		kSpeedTimer = 0f;
	}
	/// <summary>
	/// On the touch swipe direction changed.
	/// </summary>
	/// <param name="swipedirection">KGUIMouseDirection.</param>
	/// <param name="touch">Touch.</param>
	public void OnSwipeDirectionChanged(KGUIMouseDirection swipedirection,Touch touch)
	{

		kDragStart = touch.position.x;
		kPressTimeStart = Time.time;
	}

	/// <summary>
	/// Raises the touch began event.
	/// </summary>
	/// <param name="touch">Touch.</param>
	public override void onTouchBegan (Touch touch)
	{
		// Only the first finger is tracked. Other fingers are ignored until it ends.
		if(kTouchFigerId == -1)
		{
			kPressTimeStart = Time.time;
			kDragStart = touch.position.y;
			kTouchFigerId = touch.fingerId;
			//disable auto inner scroll
			kInternalAutoScrollEnabled = false;
			kIsDragenabled = true;
			kIsSwiped = false;
		}
	}
	/// <summary>
	/// Raises the touch moved event.
	/// </summary>
	/// <param name="touch">Touch.</param>
	public override void onTouchMoved (Touch touch)
	{
		if(kTouchFigerId == touch.fingerId)
		{
			if(kIsDragenabled = true)
			{
				//update the position of the element
				if(kPreviousTouchDirPosition > touch.position.x && kTouchDirIsRight == true)
				{
					kTouchDirIsRight = false;
					OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HRIGHT,touch);
				}
				else if(kPreviousTouchDirPosition < touch.position.x && kTouchDirIsRight == false)
				{
					kTouchDirIsRight = true;
					OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HLEFT,touch);
				}
				// The list follows the finger's vertical movement directly, with no easing.
				ScrollItems(touch.deltaPosition.y * kInternalTouchSensitivity,1.0f);
			}
		}
	}

	/// <summary>
	/// Raises the touch ended event.
	/// </summary>
	/// <param name="touch">Touch.</param>
	/// <param name="isReleasedOutSide">If set to <c>true</c> is released out side.</param>
	public override void onTouchEnded (Touch touch, bool isReleasedOutSide)
	{
		if(kTouchFigerId == touch.fingerId)
		{
			if(kSwipeControl != null)
				kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_TOUCH_SWIPE,Time.time - kPressTimeStart,touch.position.y - kDragStart);
			if(!kIsSwipeEnabled)
			{
				kIsSwiped = false;
			}
			kSpeedTimer= 0f;
			kIsDragenabled = false;
			// Setting -1 frees the list so the next touch can take over.
			kTouchFigerId = -1;
			kInternalAutoScrollEnabled = kIsEnabledAutoScroll;
		}
	}
	#endregion
}
