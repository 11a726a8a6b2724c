/*
 * Drives a horizontally paged list: a SwipeControl component tracks the page value, and each
 * LateUpdate eases a container transform toward that page while notifying an optional page
 * navigator. Init chains the item positions through Reset and InitList and caches sizes. Start
 * sizes the collider, configures the swipe control and snaps the container to the current page.
 * Press and release events, from mouse or touch, record the swipe value and time at press. On
 * release they compare the two, then forward a swipe/non-swipe flag to the items whose bounds meet
 * the list's bounds.
 */
using UnityEngine;

public sealed class KSwipeControList: KGUIBaseListElement {

	/// <summary>
	/// The k allow input on awake.
	/// </summary>
	public bool kAllowInputOnAwake;
	
	
	/// <summary>
	/// Used as the swipe control's maxValue only when kOverrideListLengthAsMaxValue is true;
	/// otherwise the item count minus one is used.
	/// </summary>
	public int kMaxValueOfIndex = 1;
	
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
	
	
	/// <summary>
	/// Kept in step with the swipe control's currentValue in Start and whenever LateUpdate sees the
	/// page change.
	/// </summary>
	public KGUIScrollPageNavigator kPageNavigator = null;
	public KGUIListItem[] kListItems = null;
	
	public Transform kRightNavIcon = null;
	public Transform kLeftNavIcon = null;
	
	
	/// <summary>
	/// The gui manager.
	/// </summary>
	private KGUIManager kGuiManager = null;
	
	/// <summary>
	/// Set in Init as kListWidth / 76.8; it is the container distance per page, so page 2 with
	/// kListWidth 100 puts the container near x = -2.604.
	/// </summary>
	private float kListWidthInWorldSpace = 1f;
	private float kListHeightInWorldSpace = 1f;
	
	/// <summary>
	/// The collider.
	/// </summary>
	private BoxCollider kCollider = null;
	
	/// <summary>
	/// The swipe ctl.
	/// </summary>
	private SwipeControl kSwipeCtl;
	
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
	
	/// <summary>
	/// The child named "_container", or this transform if none exists; only this transform moves
	/// when paging.
	/// </summary>
	private Transform kListContainerTransform = null;
	
	/// <summary>
	/// Swipe value and time captured at press; release handlers subtract them to tell a tap from a
	/// drag.
	/// </summary>
	private float kStartSmoothValue = 0f;
	private float kStartTimeValue = 0f;
	
	private bool kIsSwiped = false;
	
	
	public override void Init ()
	{
		// If Init runs before Start, kSwipeCtl is still unassigned here, so the Reset reached
		// through InitElements only positions items and skips the input flag.
		base.Init();
		kSwipeDirection = GetComponent<KSwipeDirection>();
		kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();
		if(kGuiManager != null)
			kEvent = kGuiManager.GetComponent<KGUIEvents>();
		
		kGuiType = KGUIType.KGUI_LIST;
		InitElements();
		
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
	
	public void Start()
	{
		if(kGuiManager)
		{
			Camera kTheGuiCamera = kGuiManager.GetGuiCamera();
				

			Vector3 size = kBoundOfTheElement.extents;
			
			// With auto-bound on, the chosen extents axis takes the camera's full world width or
			// height; other axes keep their serialized values.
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
		
		// Bounds must be final before Resize and before SetupSwipeControl builds the mouse rect
		// from them.
		Resize();
		
		SetupSwipeControl();
		
		Vector3 listContainerPosition = kListContainerTransform.localPosition;
		
		// Snaps the container to the current page with no easing, so the first frame shows the
		// right page.
		listContainerPosition.x = -kSwipeCtl.currentValue * kListWidthInWorldSpace;
		kListContainerTransform.localPosition = listContainerPosition;
		
		if(kPageNavigator != null)
		{
			kPageNavigator.Reset();
			kPageNavigator.SetIndex(kSwipeCtl.currentValue);
			
		}
	}
	
	public void SetSwipeCtlStartValue(int index)
	{
		if(kSwipeCtl != null)
		{
			kSwipeCtl.startValue = index;
		}

	}
	
	public void SetSwipeCtlCurrentValue(int index)
	{
		if(kSwipeCtl != null)
		{
			kSwipeCtl.currentValue = index;
		}

	}
	
	/// <summary>
	/// Setups the swipe control.
	/// </summary>
	private void SetupSwipeControl ()
	{
		kSwipeCtl = GetComponent<SwipeControl>();
		if (kSwipeCtl != null) {
			// Auto setup is skipped so the values below are applied before the explicit Setup
			// call.
			kSwipeCtl.skipAutoSetup = true;
			kSwipeCtl.clickEdgeToSwitch = false;

			kSwipeCtl.allowInput = kAllowInputOnAwake;
			kSwipeCtl.SetMouseRect(GetMouseRect());
			kSwipeCtl.minValue = kListIndexOnStart;
			// With five items and no override, maxValue is 4; an empty array gives -1.
			kSwipeCtl.maxValue = kOverrideListLengthAsMaxValue ? kMaxValueOfIndex : kListItems.Length - 1;
			kSwipeCtl.currentValue = 0;
			kSwipeCtl.startValue = kListIndexOnStart;
			// Drag distance, in screen pixels, that counts as one page.
			kSwipeCtl.partWidth = GetPartWidth(kListWidth);
							
			kSwipeCtl.CalculateEdgeRectsFromMouseRect();
			kSwipeCtl.Setup();
			
			kPageIndex = kSwipeCtl.currentValue;
			kStartSmoothValue = kSwipeCtl.smoothValue;
			
		}
		
		// Starting the smoothed value at the start index makes LateUpdate's first target that page
		// instead of easing from zero.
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
		

		
		// Projects the origin and a point kListWidth / 76.8 units along x through the GUI camera;
		// the x gap is the page width in pixels.
		Vector3 _p1 = new Vector3(0, 0, 0);
		Vector3 _p2 = new Vector3(kListWidth / 76.8f, 0, 0);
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
		
		                               
		// World corners are built from the transform position plus half the bounds' center and
		// half its min or max on each axis.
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
		
		// Screen space has y growing upward while the Rect uses a top-left origin, so the top-left
		// corner's y is flipped against Screen.height.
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
	
	public void ResetControl()
	{
		if(kSwipeCtl != null)
        {
		  kSwipeCtl.currentValue = 0;
		  kSwipeCtl.startValue = kListIndexOnStart;
		  kSwipeCtl.smoothValue = kSwipeCtl.startValue;
        }
	}
	
	public void ResetControl(int currentvalue)
	{
		if(kSwipeCtl != null)
        {
		  // Setting current, start and smooth values together and moving the container at once
		  // jumps to the page with no animated slide.
		  kSwipeCtl.currentValue = currentvalue;
		  kSwipeCtl.startValue = currentvalue;
		  kSwipeCtl.smoothValue = currentvalue;
		
		  Vector3 listContainerPosition = kListContainerTransform.localPosition;
		  listContainerPosition.x = -kSwipeCtl.currentValue * kListWidthInWorldSpace;
		  kListContainerTransform.localPosition = listContainerPosition;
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
			// The first item is placed from the alignment setting; InitList then places every
			// later item relative to the one before it.
			int kTotalListItems = kListItems.Length;

			// Position the first list item
			if(kTotalListItems > 0)
			{
    			Vector3 _firstItemPosition = kListItems[0].transform.localPosition;
    			_firstItemPosition.x = GetFirstItemStartAt();
    			kListItems[0].transform.localPosition = _firstItemPosition;
			

				
			}
		}
		
		// Position the total list items
		InitList();
	}
	
	/// <summary>
	/// TOP gives 0, BOTTOM the full kListWidth / 76.8 and CENTER half of it; with kListWidth 153.6
	/// these are 0, 2 and 1. Any other value falls through to 0.
	/// </summary>
	private float GetFirstItemStartAt()
	{
		if(kFirstListItemStartAt == KGUIAlign.KGUI_TOP)
		{
			return 0;
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM)
		{
			return kListWidth / 76.8f;
		}
		else if(kFirstListItemStartAt == KGUIAlign.KGUI_CENTER)
		{
			return (kListWidth / 76.8f) / 2;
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
			// Bounds size is twice its extents, so the collider ends up the size of the extents,
			// centered on the bounds.
			kCollider.size = kBoundOfTheElement.size / 2;
			kCollider.center = kBoundOfTheElement.center;
		}
	}
	
	void LateUpdate()
	{
		Vector3 listContainerPosition = kListContainerTransform.localPosition;
		// Lerp moves kSwipeSmoothFactor * deltaTime of the remaining gap each frame; at factor 1
		// and 0.016 s that is 1.6%, and a product of 1 or more snaps straight to the target.
		listContainerPosition.x = Mathf.Lerp(listContainerPosition.x, -kSwipeCtl.smoothValue * kListWidthInWorldSpace, kSwipeSmoothFactor * Time.deltaTime);
      	kListContainerTransform.localPosition = listContainerPosition;
      	
		// The navigator is told only when the page index changes, not every frame.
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
			
			// Each item i + 1 is placed at item i's local position plus item i's kItemWidth / 76.8
			// on x; with widths of 153.6 the items sit 2 units apart.
			for(int i = 0; i < kTotalListItems- 1;i++)
			{
				KGUIListItem kCurrent = kListItems[i];
				kListItems[i + 1].transform.localPosition = kCurrent.transform.localPosition + new Vector3(kCurrent.kItemWidth / 76.8f, 0, 0);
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
			// Setting inputState to 0 drops any drag in progress when focus changes; on regaining
			// focus the mouse rect is rebuilt from the current position and bounds.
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
		
		// Unity sends this for clicks on the collider; the press is ignored while a manager exists
		// and is not focused.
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
	
	public override void OnMousePressed()
	{
		kStartSmoothValue = kSwipeCtl.smoothValue;
		kStartTimeValue = Time.time;
		
		// Only items whose world bounds intersect the list's bounds receive the press.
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
		// The change in swipe value is rounded to hundredths; a move from 2.0 to 2.037 gives 0.04,
		// under the 0.075 threshold, so IsValidNonSwipePress returns true and the flag becomes
		// false.
		float sv = Mathf.Abs((Mathf.Round((kSwipeCtl.smoothValue - kStartSmoothValue) * 100f) / 100f));
		
		bool _IsValidNonSwipePressed = !IsValidNonSwipePress(sv, Time.time - kStartTimeValue);
		
		if(kSwipeDirection != null)
		{
			// When a KSwipeDirection component exists, its result replaces the value-and-time
			// test: the flag is true for any direction other than None.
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
			
			// Selected items are released whether or not they meet the list's bounds.
			if(item != null && item.IsSelected())
			{
				item.Release();
			}
			
			
		}
	}
	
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
			
			if(item != null && item.IsSelected())
			{
				item.Release();
			}
			
			
		}
	}
	
	/// <summary>
	/// Touch positions always go to KSwipeDirection, but press timing and forwarding to items
	/// happen only when child events are enabled.
	/// </summary>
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
			
			
			// Uses the same rounding and threshold test as the mouse release path.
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
						item.onTouchEnded(touch, _IsValidNonSwipePressed);
					}
				}
				
				if(item != null && item.IsSelected())
				{
					item.Release();
				}
			}
		}
	}
	
	/// <summary>
	/// True when distanceDiff is under 0.075 and timeDiff is either above or below 0.20; for
	/// example (0.05, 0.5) and (0.05, 0.1) both return true, while (0.1, 0.1) returns false.
	/// </summary>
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
		// Any index outside the array's range gives null.
		if(index >= 0 && index < kListItems.Length)
		{
			return kListItems[index];
		}
		
		return null;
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
