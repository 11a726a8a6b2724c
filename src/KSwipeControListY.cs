using UnityEngine;

/// <summary>
/// Vertical version of the paged list: pages move along Y and the container rises as the page index
/// grows.
/// </summary>
public sealed class KSwipeControListY: KGUIBaseListElement {

	/// <summary>
	/// The k allow input on awake.
	/// </summary>
	public bool kAllowInputOnAwake;
	
	/// <summary>
	/// The k max value of index.
	/// </summary>
	public int kMaxValueOfIndex = 1;
	
	/// <summary>
	/// The k max value offset.
	/// </summary>
	public int kMaxValueOffset = 1;
	
	/// <summary>
	/// The k list index on start.
	/// </summary>
	public int kListIndexOnStart = 0;
	
	/// <summary>
	/// The k list width.
	/// </summary>
	public float kListWidth = 100f;
	
	/// <summary>
	/// The k list height.
	/// </summary>
	public float kListHeight = 100f;
	
	/// <summary>
	/// The k auto bound axis.
	/// </summary>
	public KEnumAutoBoundAxis kAutoBoundAxis = KEnumAutoBoundAxis.NONE;

	/// <summary>
	/// The k swipe smooth factor.
	/// </summary>
	public float kSwipeSmoothFactor = 1f;
	
	/// <summary>
	/// The k override list length as max value.
	/// </summary>
	public bool kOverrideListLengthAsMaxValue = false;
	
	/// <summary>
	/// The k first list item start at.
	/// </summary>
	public KGUIAlign kFirstListItemStartAt = KGUIAlign.KGUI_BOTTOM;
	
	/// <summary>
	/// The k enable child event.
	/// </summary>
	public bool kEnableChildEvent;
	
	
	public KGUIScrollPageNavigator kPageNavigator = null;
	public KGUIListItem[] kListItems = null;
	
	public Transform kRightNavIcon = null;
	public Transform kLeftNavIcon = null;
	
	
	/// <summary>
	/// The gui manager.
	/// </summary>
	private KGUIManager kGuiManager = null;
	
	private float kListWidthInWorldSpace = 1f;
	private float kListHeightInWorldSpace = 1f;
	
	/// <summary>
	/// The collider.
	/// </summary>
	private BoxCollider kCollider = null;
	
	/// <summary>
	/// The swipe ctl.
	/// </summary>
	private SwipeControlY kSwipeCtl;
	
	/// <summary>
	/// The k swipe direction.
	/// </summary>
	private KSwipeDirection kSwipeDirection;
	
	/// <summary>
	/// The total items width.
	/// </summary>
	private float kTotalItemsWidth = 0;
	
	/// <summary>
	/// The index of the page.
	/// </summary>
	private int kPageIndex = 0;
	
	private Transform kListContainerTransform = null;
	
	private float kStartSmoothValue = 0f;
	private float kStartTimeValue = 0f;
	
	private bool kIsSwiped = false;
	
	
	/// <summary>
	/// InitElements runs Reset before the container is resolved, so items are laid out first; a
	/// missing "_container" child makes the list move itself.
	/// </summary>
	public override void Init ()
	{
		base.Init();
		kSwipeDirection = GetComponent<KSwipeDirection>();
		kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();
		
		if(kGuiManager != null) {
			kEvent = kGuiManager.GetComponent<KGUIEvents>();
		}
		
		kGuiType = KGUIType.KGUI_LIST;
		
		// Guarded before InitElements so the maximum computed later never uses a zero or negative
		// offset.
		if(kMaxValueOffset <= 0) {
			kMaxValueOffset = 1;
		}
		
		InitElements();
		
		// Pixels to world units at 76.8 per unit; a height of 768 pixels becomes 10 units.
		kListWidthInWorldSpace = kListWidth / 76.8f;
		kListHeightInWorldSpace = kListHeight / 76.8f;
		
		kCollider = GetComponent<BoxCollider>();
		kListContainerTransform = transform.FindChild("_container");
		// if there is no list container, default it to itself
		if(kListContainerTransform == null)
		{
			kListContainerTransform = transform;
		}

	}
	
	/// <summary>
	/// Bounds, collider and swipe setup run in this order so the mouse rect uses the final bounds.
	/// </summary>
	public void Start()
	{
		if(kGuiManager)
		{
			Camera kTheGuiCamera = kGuiManager.GetGuiCamera();

			Vector3 size = kBoundOfTheElement.extents;
			
			switch(kAutoBoundAxis)
			{
			case KEnumAutoBoundAxis.X_ONLY:
				size.x = Mathf.Abs(kGuiManager.kCameraWidthInWorldUnit);
				break;
			case KEnumAutoBoundAxis.Y_ONLY:
				size.y = Mathf.Abs(kGuiManager.kCameraHeightInWorldUnit);
				break;
			case KEnumAutoBoundAxis.XY:
				size.x = Mathf.Abs(kGuiManager.kCameraWidthInWorldUnit);
				size.y = Mathf.Abs(kGuiManager.kCameraHeightInWorldUnit);
			break;
			}
			kBoundOfTheElement.extents = size;
		}

		Resize();
		
		SetupSwipeControl();
		
		Vector3 listContainerPosition = kListContainerTransform.localPosition;
		
		// Positive Y per page because items are stacked downward; page 3 with a 10 unit height
		// puts the container at y = 30.
		listContainerPosition.y = kSwipeCtl.currentValue * kListHeightInWorldSpace;
		kListContainerTransform.localPosition = listContainerPosition;
		
		if(kPageNavigator != null)
		{
			kPageNavigator.Reset();
			kPageNavigator.SetIndex(kSwipeCtl.currentValue);
			
		}
	}
	
	/// <summary>
	/// Setups the swipe control.
	/// </summary>
	private void SetupSwipeControl ()
	{
		kSwipeCtl = GetComponent<SwipeControlY>();
		if (kSwipeCtl != null) {
			kSwipeCtl.skipAutoSetup = true;
			kSwipeCtl.clickEdgeToSwitch = false;

			kSwipeCtl.allowInput = kAllowInputOnAwake;
			kSwipeCtl.SetMouseRect(GetMouseRect());
			kSwipeCtl.minValue = kListIndexOnStart;
			// Default maximum is count minus offset; six items with offset 2 allow pages 0 to 4.
			kSwipeCtl.maxValue = kOverrideListLengthAsMaxValue ? kMaxValueOfIndex : kListItems.Length - kMaxValueOffset;
			kSwipeCtl.currentValue = 0;
			kSwipeCtl.startValue = kListIndexOnStart;
			// Page size is measured from kListHeight, so the drag distance per page follows the
			// height.
			kSwipeCtl.partWidth = GetPartWidth(kListHeight);
							
			kSwipeCtl.CalculateEdgeRectsFromMouseRect();
			kSwipeCtl.Setup();
			
			kPageIndex = kSwipeCtl.currentValue;
			kStartSmoothValue = kSwipeCtl.smoothValue;
			
		}
		
		// Runs even without a SwipeControlY, so a missing component throws here.
		kSwipeCtl.smoothValue = kSwipeCtl.startValue;
	}
	
	/// <summary>
	/// Gets the width of the part.
	/// </summary>
	/// <returns>The part width.</returns>
	/// <param name="itemwidth">Itemwidth.</param>
	private float GetPartWidth (float itemwidth)
	{
		Camera kCamera = kGuiManager.GetGuiCamera();
		

		
		Vector3 _p1 = new Vector3(0, 0, 0);
		Vector3 _p2 = new Vector3(itemwidth / 76.8f, 0, 0);
		Vector3 _p3 = kCamera.WorldToScreenPoint(_p1);
		Vector3 _p4 = kCamera.WorldToScreenPoint(_p2);

		return Mathf.Abs(_p3.x - _p4.x);
	}
	
	/// <summary>
	/// Gets the mouse rect.
	/// </summary>
	/// <returns>The mouse rect.</returns>
	private Rect GetMouseRect()
	{
		Camera kTheGuiCamera = kGuiManager.GetGuiCamera();		// WARNING : if missing it will cause huge freaking trouble
		
		                               
		float x_a = (transform.position.x) + kBoundOfTheElement.center.x / 2 + (kBoundOfTheElement.min.x / 2);
		float y_a = (transform.position.y) + kBoundOfTheElement.center.y / 2 + (kBoundOfTheElement.min.y / 2);

		float x_b = (transform.position.x) + kBoundOfTheElement.center.x / 2 + (kBoundOfTheElement.max.x / 2);
		float y_b = (transform.position.y) + kBoundOfTheElement.center.y / 2 + (kBoundOfTheElement.max.y / 2);
		
		Vector3 _p1 = new Vector3(x_a, y_b, 0.5f);
		Vector3 _p2 = new Vector3(x_b, y_a, 0.5f);
		
		Vector3 _p3 = kTheGuiCamera.WorldToScreenPoint(_p1);
		Vector3 _p4 = kTheGuiCamera.WorldToScreenPoint(_p2);
		
		float w = Mathf.Abs(_p3.x - _p4.x);
		float h = Mathf.Abs(_p3.y - _p4.y);
		
		// Screen Y is flipped to a top-left origin for the rect.
		return new Rect(_p3.x, Screen.height - _p3.y, w, h);
	}
	
	void OnEnable()
	{
	}
	
	/// <summary>
	/// Reset input this instance.
	/// </summary>
	public void Enable()
	{
		if(kSwipeCtl)
		{
			kSwipeCtl.allowInput = true;
		}
	}
	
	/// <summary>
	/// Returns to page 0 and lets LateUpdate ease the container back.
	/// </summary>
	public void ResetControl()
	{
		if(kSwipeCtl)
		{
			kSwipeCtl.currentValue = 0;
			kSwipeCtl.startValue = kListIndexOnStart;
			kSwipeCtl.smoothValue = kSwipeCtl.startValue;
		}
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	public void Reset ()
	{
		
		
		if(kSwipeCtl)
		{
			kSwipeCtl.allowInput = kAllowInputOnAwake;
		}
		
		// Adjust the position of the first item
		if(kListItems != null)
		{
			int kTotalListItems = kListItems.Length;
			
			// Position the first list item
			if(kTotalListItems > 0)
			{
    			Vector3 _firstItemPosition = kListItems[0].transform.localPosition;
    			// The start offset is from kListHeight on this Y axis.
    			_firstItemPosition.y = GetFirstItemStartAt();
    			kListItems[0].transform.localPosition = _firstItemPosition;
			}
		}
		
		// Position the total list items
		InitList();
	}
	
	private float GetFirstItemStartAt()
	{
		if(kFirstListItemStartAt == KGUIAlign.KGUI_TOP)
		{
			return 0;
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM)
		{
			return kListHeight / 76.8f;
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_CENTER)
		{
			return (kListHeight / 76.8f) / 2;
		}
		
		return 0;
		
	}
	
	/// <summary>
	/// Resize this instance.
	/// </summary>
	private void Resize ()
	{
		if(kCollider != null)
		{
			kCollider.size = kBoundOfTheElement.size / 2;
			kCollider.center = kBoundOfTheElement.center;
		}
	}
	
	void LateUpdate()
	{
		Vector3 listContainerPosition = kListContainerTransform.localPosition;
		// Eases the container Y toward smoothValue times page height; a fraction of 1 or more
		// snaps it.
		listContainerPosition.y = Mathf.Lerp(listContainerPosition.y, kSwipeCtl.smoothValue * kListHeightInWorldSpace, kSwipeSmoothFactor * Time.deltaTime);
      	kListContainerTransform.localPosition = listContainerPosition;
      	
		// The navigator updates only when the integer page changes.
		if(kPageIndex != kSwipeCtl.currentValue)
		{
			OnPageChange(kSwipeCtl.currentValue);
			kPageIndex = kSwipeCtl.currentValue;
		}
	}
	
	/// <summary>
	/// Inits the list.
	/// </summary>
	private void InitList()
	{
		kTotalItemsWidth = 0;
		
		if(kListItems != null)
		{
			int kTotalListItems = kListItems.Length;
			
			for(int i = 0; i < kTotalListItems - 1;i++)
			{
				KGUIListItem kCurrent = kListItems[i];
				kListItems[i + 1].transform.localPosition = kCurrent.transform.localPosition + new Vector3(0, -(kCurrent.kItemHeight / 76.8f), 0);
			}	
		}
	}
	
	/// <summary>
	/// Raises the page change event.
	/// </summary>
	/// <param name="page">Page.</param>
	public void OnPageChange(int page)
	{
		if(kPageNavigator != null)
		{
			kPageNavigator.SetIndex(page);
		}
	}
	
	
	public override void OnManagerFocus (bool state)
	{
		if(kSwipeCtl != null)
		{
			kSwipeCtl.allowInput = state;
			// Clearing inputState cancels any drag held across the focus change.
			kSwipeCtl.inputState = 0;	// forces the swipe control to reset all input
			
			if(state) 
			{
				kSwipeCtl.SetMouseRect(GetMouseRect());
			}

		}
	}
	

	public override void InitElements ()
	{
		Reset();
	}
	
	public override void OnMouseEnter()
	{
		
	}
	
	public override void OnMouseMove()
	{
		
	}
	
	public override void OnMouseExit()
	{
		
	}
	
	/// <summary>
	/// Raises the mouse down event.
	/// </summary>
	public void OnMouseDown()
	{
		
		// Ignored while an existing manager is unfocused.
		if(kGuiManager && kGuiManager.kIsFocus == false)
			return;
		kStartSmoothValue = kSwipeCtl.smoothValue;
		if(kEnableChildEvent)
		{
			OnMousePressed();
		}
	}
	
	private void OnMouseUp()
	{
		if(kGuiManager && kGuiManager.kIsFocus == false)
			return;
		
		if(kEnableChildEvent)
		{
			OnMouseReleased();
		}
	}
	
	/// <summary>
	/// Determines whether this instance is valid non swipe press the specified distanceDiff timeDiff.
	/// </summary>
	/// <returns>
	/// <c>true</c> if this instance is valid non swipe press the specified distanceDiff timeDiff; otherwise, <c>false</c>.
	/// </returns>
	/// <param name='distanceDiff'>
	/// Distance diff.
	/// </param>
	/// <param name='timeDiff'>
	/// Time diff.
	/// </param>
	protected bool IsValidNonSwipePress(float distanceDiff, float timeDiff)
	{
		bool _isNonSwipe = distanceDiff < 0.075f ? true : false;
		bool _isLongPress = timeDiff < 0.20f ? true : false;
		
		if(_isNonSwipe && timeDiff > 0.20f)
		{
			return true;
		}
		
		return (_isNonSwipe && _isLongPress) ? true : false;
	}
	
	protected KGUIElement GetGUIElementByIndex(int index)
	{
		if(index >= 0 && index < kListItems.Length)
		{
			return kListItems[index];
		}
		
		return null;
	}
	
	/// <summary>
	/// Stores the swipe value and time so release can tell a tap from a swipe.
	/// </summary>
	public override void OnMousePressed()
	{
		kStartSmoothValue = kSwipeCtl.smoothValue;
		kStartTimeValue = Time.time;
		
		for(int ctr = 0;ctr < kListItems.Length;ctr++)
		{
			KGUIElement item = kListItems[ctr];
			
			if(item != null)
			{
				if(item.GetBoundInWorldSpace().Intersects(GetBoundInWorldSpace()))
				{
					item.OnMousePressed();
				}
				
			}
			
		}

	}
	
	public override void OnMouseReleased()
	{
		// Rounded page distance since press; 0.05 counts as a tap, 0.10 as a swipe.
		float sv = Mathf.Abs((Mathf.Round((kSwipeCtl.smoothValue - kStartSmoothValue) * 100f) / 100f));
		
		bool _IsValidNonSwipePressed = !IsValidNonSwipePress(sv, Time.time - kStartTimeValue);
		
		if(kSwipeDirection != null)
		{
			// A present KSwipeDirection replaces the distance-and-time result.
			_IsValidNonSwipePressed = kSwipeDirection.GetSwipeDirection() == Swipe.None ? false : true;
		}
		
		for(int ctr = 0;ctr < kListItems.Length;ctr++)
		{
			KGUIListItem item = kListItems[ctr];
			
			if(item != null)
			{
				if(item.GetBoundInWorldSpace().Intersects(GetBoundInWorldSpace()))
				{
					item.OnMouseReleased(_IsValidNonSwipePressed);
				}
			}
		}
	}
	
	/// <summary>
	/// Unlike the horizontal list, selected items outside the bounds are not released here.
	/// </summary>
	public override void OnMouseReleased(bool isReleasedOutSide)
	{
		float sv = Mathf.Abs((Mathf.Round((kSwipeCtl.smoothValue - kStartSmoothValue) * 100f) / 100f));
		
		bool _IsValidNonSwipePressed = !IsValidNonSwipePress(sv, Time.time - kStartTimeValue);
		
		if(kSwipeDirection != null)
		{
			_IsValidNonSwipePressed = kSwipeDirection.GetSwipeDirection() == Swipe.None ? false : true;
		}
		
		for(int ctr = 0;ctr < kListItems.Length;ctr++)
		{
			KGUIListItem item = kListItems[ctr];
			
			if(item != null)
			{
				if(item.GetBoundInWorldSpace().Intersects(GetBoundInWorldSpace()))
				{
					item.OnMouseReleased(_IsValidNonSwipePressed);
				}
			}
		}
	}
	
	public override void onTouchBegan(Touch touch)
	{
		if(kSwipeDirection != null)
		{
			kSwipeDirection.OnTouchBegin(touch);
		}
		
		if(kEnableChildEvent)
		{
			
			kStartSmoothValue = kSwipeCtl.smoothValue;
			kStartTimeValue = Time.time;
			
			
			for(int ctr = 0;ctr < kListItems.Length;ctr++)
			{
				KGUIElement item = kListItems[ctr];
				
				if(item != null)
				{
					if(item.GetBoundInWorldSpace().Intersects(GetBoundInWorldSpace()))
					{
						item.onTouchBegan(touch);
						
					}
					
				}
				
			}
		}
	}
	
	public override void onTouchMoved(Touch touch)
	{
		if(kSwipeDirection != null)
		{
			kSwipeDirection.OnTouchMoved(touch);
		}
	}
	
	public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
	{
		
		if(kSwipeDirection != null)
		{
			kSwipeDirection.OnTouchEnd(touch);
		}
		
		if(kEnableChildEvent)
		{
			
			
			float sv = Mathf.Abs((Mathf.Round((kSwipeCtl.smoothValue - kStartSmoothValue) * 100f) / 100f));
 
			bool _IsValidNonSwipePressed = !IsValidNonSwipePress(sv, Time.time - kStartTimeValue);
			
			if(kSwipeDirection != null)
			{
				// When a KSwipeDirection exists its result replaces the distance-and-time test.
				_IsValidNonSwipePressed = kSwipeDirection.GetSwipeDirection() == Swipe.None ? false : true;
			}
			
			for(int ctr = 0;ctr < kListItems.Length;ctr++)
			{
				KGUIListItem item = kListItems[ctr];
				
				if(item != null)
				{
					if(item.GetBoundInWorldSpace().Intersects(GetBoundInWorldSpace()))
					{
						item.onTouchEnded(touch, _IsValidNonSwipePressed);
					}
				}
			}
		}
	}
	
	
	public override void OnGuiNavigationEvent (int button, bool state)
	{
		
	}
	
	public override void OnGuiEnter ()
	{
		
	}
	
	public override void OnGuiExit ()
	{
		
	}
	
	public override void OnGuiReleased()
	{
		
	}
	
	public override void OnGuiPressed()
	{
		
	}
}
