/*
 * Runs one screen of 3D GUI elements. Awake finds the GUI camera by tag, gathers the elements and
 * sizes the per-finger selection slots, and OnEnable caches the element count and selects the
 * starting element. While focused, Update raycasts each touch from the GUI camera into kElements
 * and keeps one tracked element per finger id, sending begin, move, stay and end calls to it.
 * OnGameControllerEvent forwards controller events to an optional KGUIEvents component, moves a
 * selection over kElements laid out as a row-major grid, and presses or releases the selected
 * element. Changing kIsFocus reinitialises the elements and notifies them and the KGUIEvents
 * component, and both kinds of input are dropped while unfocused.
 */
using UnityEngine;


#region Manager

[AddComponentMenu("Calvarix SDK/GUI/KGUIManager")]
public class KGUIManager : KBaseComponent
{
	public int UniqueManagerId = -1;
	public KGUIQuadDirection kDirectionOfGui;
	/// <summary>
	/// GUI area size used by GetScreenRect, GetScreenToWorldPosition and the editor gizmo, each
	/// divided by 76.8 there to get world units.
	/// </summary>
	public float kGuiScreenWidth = 1024.0f;
	public float kGuiScreenHeight = 768.0f;
	/// <summary>
	/// Awake looks up the GUI camera by this tag and adds a Camera component to that object if it
	/// has none.
	/// </summary>
	public string kGuiCameraTag = "GUICAMERA";
	
	public KAudioManager kAudioManager;
	
	public KGUIInputType kInputType;

	Camera kGuiCamera;
	/// <summary>
	/// Only HitTest applies this mask; GetGuiElementFromPostion raycasts against every layer.
	/// </summary>
	public LayerMask kGuiLayer;
	
	/// <summary>
	/// When true, Awake keeps kElements as assigned instead of refilling it from child
	/// KGUIControlElement components.
	/// </summary>
	public bool kDoNotAutoUpdateElements;
	/// <summary>
	/// Elements that are hit-tested, navigated and notified; navigation reads this as a row-major
	/// grid, so cell (row, column) is kElements[row * kNavigationRowAndColumn.y + column].
	/// </summary>
	public KGUIElement[] kElements;
	
	bool kFocus = false;
	public bool kIsFocusOnLoad = false;	// focus when starting - if focus set to false, the guielements alwasy ignore input

	public bool kIsActiveOnLoad = true;

	public bool kIsRegisterForGameController = false;

	/// <summary>
	/// Starting selection, with x as the row and y as the column.
	/// </summary>
	public KIntVector2 kDefaultSelectedRowAndColumn = KIntVector2.Zero;
	/// <summary>
	/// Grid size, with x rows and y columns; Awake turns a zero in either into 1.
	/// </summary>
	public KIntVector2 kNavigationRowAndColumn = KIntVector2.Zero;
	/// <summary>
	/// When true, navigation wraps at the grid and element-count edges instead of clamping.
	/// </summary>
	public bool kIsLoopedNavigation = false;

	/// <summary>
	/// When true, every controller event is also passed to all child KGUIBaseListElement
	/// components.
	/// </summary>
	public bool kAutoEventReceiveEnabled = false;
	/// <summary>
	/// One slot per finger id, holding the element that finger is on; UpdateMouse also uses slot 0
	/// for hover.
	/// </summary>
	KGUIElement[] kGuiElementSelected;
	KGUIElement[] kAutoEventReviceElements;
	
	protected KGUIEvents kGuiEvent;

	// Game Controller
	int kNavigationElementIndex;
	/// <summary>
	/// Current grid cell; GetNavigationIndex wraps or clamps these in place before they become
	/// kNavigationElementIndex.
	/// </summary>
	int kNavigationElementRow;
	int kNavigationElementColumn;
	/// <summary>
	/// Element count cached in OnEnable; navigation bounds use this rather than kElements.Length.
	/// </summary>
	int KTotalGuiElements;
	/// <summary>
	/// Element that controller navigation has entered; touch handling uses a local of the same name
	/// and never changes this field.
	/// </summary>
	KGUIElement kSelectedElement = null;
	/// <summary>
	/// Set between a Select press and its release; D-pad moves are ignored while it is set.
	/// </summary>
	bool kIsSelectButtonPressed;

	// Multiple Touch Support
	public bool kIsMultiElementTouchEnabled = true;
	/// <summary>
	/// Awake lowers this to 1 when multi-element touch is off; finger ids at or above it are
	/// ignored.
	/// </summary>
	protected int MAX_TOUCHES = 4;
	

	/// <summary>
	/// In order, these gate touch processing in Update, grid navigation and Select handling in
	/// OnGameControllerEvent, and forwarding of raw controller events to KGUIEvents.
	/// </summary>
	public bool kPostTouchEvent = true;
	public bool kPostElementEvent = true;
	public bool kPostGUIEvent = true;
	
	//-----------------------------------------------------------------------------------
	public float kCameraWidthInWorldUnit
	{
		get
		{
			if (kGuiCamera != null)
			{
				// Gives world units per screen pixel from the orthographic half-height: size 5 on
				// a 768-pixel camera gives 10/768, and multiplied by a 1024-pixel-wide screen this
				// returns about 13.33. Returns -1 when there is no camera.
				float kWorldCameraHeight = (kGuiCamera.orthographicSize * 2.0f) / kGuiCamera.pixelHeight;
				return kWorldCameraHeight * Screen.width;
			}
			return -1.0f;
		}
	}
	public float kCameraHeightInWorldUnit
	{
		get
		{
			if (kGuiCamera != null)
			{
				// Same per-pixel scale multiplied by Screen.height; with the numbers above this
				// returns 10.
				float kWorldCameraHeight = (kGuiCamera.orthographicSize * 2.0f) / kGuiCamera.pixelHeight;
				return kWorldCameraHeight * Screen.height;
			}
			return -1.0f;
		}
	}

	public float kOrthoCameraSize
	{
		get
		{
			// The aspect ratio cancels out, leaving Screen.height / 64, so a 768-pixel-high screen
			// gives 12.
			return Screen.width / (((float)Screen.width / (float)(Screen.height)) * 2.0f * 32.0f);
		}
	}

	public bool kIsFocus
	{
		get
		{
			return kFocus;
		}
		set
		{
			// OnFocus runs only on a real change and before kFocus is stored, so inside OnFocus
			// kIsFocus still reports the old value.
			if (value != kFocus)
			{
				if (value)
					OnFocus(true);
				else
					OnFocus(false);
			}
			kFocus = value;
		}
	}

	public override void Awake()
	{
		kGuiEvent = GetComponent<KGUIEvents>();

		// The tagged object has to exist at Awake; its Camera is reused, or one is added.
		GameObject kCameraObject = GameObject.FindWithTag(kGuiCameraTag);
		kGuiCamera = kCameraObject.GetComponent<Camera>();
		if (kGuiCamera == null)
		{
			kCameraObject.AddComponent<Camera>();
			kGuiCamera = kCameraObject.GetComponent<Camera>();
		}

		if (kDoNotAutoUpdateElements == false)
		{
			// Only the mouse-only and touch-only input types refill kElements; other types keep
			// the assigned array.
			if ((kInputType == KGUIInputType.K_MOUSE_ONLY)	||
			(kInputType == KGUIInputType.K_TOUCH_ONLY))
			{
				kElements = GetComponentsInChildren<KGUIControlElement>();
			}
		}
		
		// Gathered whether or not kAutoEventReceiveEnabled is set, so that flag only gates
		// forwarding later.
		kAutoEventReviceElements = GetComponentsInChildren<KGUIBaseListElement>();

		// With multi-touch off only finger 0 gets a slot; for example, a second finger with id 1
		// is dropped by UpdateTouch.
		MAX_TOUCHES = (kIsMultiElementTouchEnabled == true) ? MAX_TOUCHES : 1;
		kGuiElementSelected = new KGUIElement[MAX_TOUCHES];

		for (int kContactCounter = 0; kContactCounter < MAX_TOUCHES; kContactCounter++) 
			kGuiElementSelected[kContactCounter] = null;

		kNavigationElementIndex = 0;
		kNavigationElementRow = kDefaultSelectedRowAndColumn.x;
		kNavigationElementColumn = kDefaultSelectedRowAndColumn.y;
		kIsSelectButtonPressed = false;

		// A zero grid dimension would make the clamps in GetNavigationIndex produce -1, so it is
		// raised to 1.
		if (kNavigationRowAndColumn.x == 0)
			kNavigationRowAndColumn.x = 1;
		if (kNavigationRowAndColumn.y == 0)
			kNavigationRowAndColumn.y = 1;

		// Goes through the property so that OnFocus runs, and OnFocus calls InitElements before
		// the Init loop below.
		if (kIsFocusOnLoad)
			kIsFocus = true;

		// Init is called on every child KGUIElement, including ones that are not in kElements.
		KGUIElement[] kGuiElements = GetComponentsInChildren<KGUIElement>();
		for (int kI = 0; kI < kGuiElements.Length; kI++)
		{
			kGuiElements[kI].Init();
		}
	}

	public Camera GetGuiCamera()
	{
		return kGuiCamera;
	}

	public Vector3 ScreenToWorldUnit()
	{
		if (kGuiCamera != null)
		{
			// World position of the top-right screen corner at depth 1 from the GUI camera;
			// returns the zero vector when there is no camera.
			return kGuiCamera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, 1.0f));
		}
		return Vector3.zero;
	}

	public override void Update()
	{
		if (kIsFocus == false)
			return;

		if (kPostTouchEvent == true)
		{
			for (int kI = 0; kI < Input.touchCount; kI++)
			{
				UpdateTouch(Input.GetTouch(kI));
			}	
		}
	}
	
	public virtual void OnCameraStartRender()
	{
	}
	
	public virtual void OnCameraFinishedRender()
	{
		// Called after the GUI camera renders; each element in kElements gets OnPostUpdate.
		foreach(KGUIElement kElement in kElements)
			kElement.OnPostUpdate();
	}

	bool IsMultipleElementPressed()
	{
		// With multi-touch allowed this returns true at once; otherwise it turns false as soon as
		// a second slot holds an element.
		if (kIsMultiElementTouchEnabled == true)
			return true;
		
		int kPressedCounter = 0;
		foreach(KGUIElement kElement in kGuiElementSelected)
		{
			if (kElement != null)
				kPressedCounter++;
			if (kPressedCounter > 1)
				return false;
		}
		return true;
	}

	protected virtual void OnEnable()
	{
		// Re-enabling restarts navigation at the default cell and drops any held Select state.
		kIsSelectButtonPressed = false;
		kNavigationElementIndex = 0;
		kNavigationElementRow = kDefaultSelectedRowAndColumn.x;
		kNavigationElementColumn = kDefaultSelectedRowAndColumn.y;
	
		// Cached here, so elements added to kElements later are outside navigation bounds until
		// the next enable.
		KTotalGuiElements = kElements.Length;

		for (int kI = 0; kI < kElements.Length; kI++)
		{
			kElements[kI].InitElements();
		}
		// Runs after the elements are initialised, so the element it enters is already set up.
		InitNavigationElements();
	}

	public virtual void InitElements()
	{
		for (int kI = 0; kI < kElements.Length; kI++)
		{
			kElements[kI].InitElements();
		}
	}

	public void InitNavigationElements()
	{
		kNavigationElementRow = kDefaultSelectedRowAndColumn.x;
		kNavigationElementColumn = kDefaultSelectedRowAndColumn.y;
		kNavigationElementIndex = 0;
		
		// A default row outside the element count skips selection and leaves kSelectedElement as
		// it was.
		if (kNavigationElementRow >= 0 &&
		    kNavigationElementRow < KTotalGuiElements)
		{
			// State 0 tries the default cell itself and, if that cell is not selectable, steps row
			// by row from it.
			KGUIElement kElement = GetNextActiveElement(0);
			
			if (kElement != null)
			{
				if (kSelectedElement != null)
				{
					kSelectedElement.OnGuiExit();
				}
				kSelectedElement = kElement;
				kSelectedElement.OnGuiEnter();
			}
		}

	}

	protected virtual void OnFocus(bool state)
	{
		// Order: elements are reinitialised first, then KGUIEvents is told, then each element in
		// kElements.
		InitElements();

		if (kGuiEvent != null)
			kGuiEvent.OnFocus(state);
		for (int kI = 0; kI < kElements.Length; kI++)
		{
			kElements[kI].OnManagerFocus(state);
		}
	} 

//	-----------------------------------------------------------------------------------
//	Game Controller
//	-----------------------------------------------------------------------------------

	public void OnGameControllerEvent(int button, int controller, bool down)
	{
		// An unfocused manager drops controller events entirely, including the auto-event
		// forwarding below.
		if (kIsFocus == false)
			return;

		// Post GUI event - GUI manager description
		if (kPostGUIEvent == true &&
		    kGuiEvent != null)
		{
			// Press and release go to separate KGUIEvents callbacks with the raw button and
			// controller numbers.
			if (down == true)
				kGuiEvent.OnGameControllerPressed(button, controller);
			if (down == false)
				kGuiEvent.OnGameControllerReleased(button, controller);
		}

		// Post Element event - GUI manager description
		if (kPostElementEvent == true)
		{
			// With no elements this returns before the switch, which also skips the auto-event
			// forwarding at the end.
			if (KTotalGuiElements == 0)
				return ;

			switch(button)
			{
				// D-pad up steps the row forward (state 1); down, left and right below use -1, -2
				// and 2. Only presses move the selection, and not while Select is held.
				case (int)KGuiButtonExtended.DpadUp:
				{
					if (down == true && kIsSelectButtonPressed == false)
					{
						// Example: with 3 rows by 1 column, looped, at row 2, the row becomes 3
						// and wraps to 0, and kElements[0] is returned if it is a valid active
						// button.
						KGUIElement kElement = GetNextActiveElement(1);
						
						if (kElement != null)
						{
							if (kSelectedElement != null)
							{
								kSelectedElement.OnGuiExit();
							}
							kSelectedElement = kElement;
							kSelectedElement.OnGuiEnter();
						}
					}
				}
				break;

				case (int)KGuiButtonExtended.DpadLeft:
				{
					if (down == true && kIsSelectButtonPressed == false)
					{
						// With 1 column and no looping, the column clamps back to 0, so the same
						// cell is checked again.
						KGUIElement kElement = GetNextActiveElement(-2);
						if (kElement != null)
						{
							if (kSelectedElement != null)
							{
								kSelectedElement.OnGuiExit();
							}
							kSelectedElement = kElement;
							kSelectedElement.OnGuiEnter();
						}
					}
				}
				break;

				case (int)KGuiButtonExtended.DpadRight:
				{
					if (down == true && kIsSelectButtonPressed == false)
					{
						KGUIElement kElement = GetNextActiveElement(2);
						if (kElement != null)
						{
							if (kSelectedElement != null)
							{
								kSelectedElement.OnGuiExit();
							}
							kSelectedElement = kElement;
							kSelectedElement.OnGuiEnter();
						}
					}
				}
				break;
					
				case (int)KGuiButtonExtended.DpadDown:
				{
					if (down == true && kIsSelectButtonPressed == false)
					{
						KGUIElement kElement = GetNextActiveElement(-1);
						
						if (kElement != null)
						{
							if (kSelectedElement != null)
							{
								kSelectedElement.OnGuiExit();
							}
							kSelectedElement = kElement;
							kSelectedElement.OnGuiEnter();
						}
					}
				}
					break;
					
				case (int)KGuiButtonExtended.Select:
				{
					// Fires once per hold; the flag blocks repeats until a release.
					if (down == true && kSelectedElement != null && kIsSelectButtonPressed == false)
					{
						kSelectedElement.OnGuiPressed();
						kIsSelectButtonPressed = true;
					}
					else if (down == false && kSelectedElement != null && kIsSelectButtonPressed == true)
					{
						// A release reaches the element only after a matching press, and clearing
						// the latch lets navigation resume.
						kSelectedElement.OnGuiReleased();
						kIsSelectButtonPressed = false;
					}
					break;
				}
				default:
					break;
			}
		}
		// List elements receive every button event, pressed or released, whether or not navigation
		// handled it.
		if (kAutoEventReceiveEnabled == true)
		{
			for (int kI = 0; kI < kAutoEventReviceElements.Length; kI++)
			{
				kAutoEventReviceElements[kI].OnGuiNavigationEvent(button, down);
			}
		}
	}

	/// <summary>
	/// Wraps or clamps the stored row and column in place, then returns the row-major index.
	/// Example with 2 rows by 3 columns: row 1, column 2 gives 1*3+2 = 5; with looping, column 3
	/// wraps to 0 and gives 3.
	/// </summary>
	int GetNavigationIndex()
	{
		if (kIsLoopedNavigation == true)
		{
			if (kNavigationElementRow >= kNavigationRowAndColumn.x)
				kNavigationElementRow = 0;
			if (kNavigationElementRow < 0) 
				kNavigationElementRow = kNavigationRowAndColumn.x - 1;
			if (kNavigationElementColumn >= kNavigationRowAndColumn.y)
				kNavigationElementColumn = 0;
			if (kNavigationElementColumn < 0) 
				kNavigationElementColumn = kNavigationRowAndColumn.y - 1;
		}
		else
		{
			if (kNavigationElementRow <= 0)
				kNavigationElementRow = 0;
			if (kNavigationElementRow >= kNavigationRowAndColumn.x) 
				kNavigationElementRow = kNavigationRowAndColumn.x - 1;
			if (kNavigationElementColumn <= 0)
				kNavigationElementColumn = 0;
			if (kNavigationElementColumn >= kNavigationRowAndColumn.y) 
				kNavigationElementColumn = kNavigationRowAndColumn.y - 1;
		}

		return ((kNavigationElementRow * kNavigationRowAndColumn.y) + kNavigationElementColumn);
	}

	/// <summary>
	/// Bounds the index against the element count, since the grid may have more cells than
	/// kElements. Example: in a 3 by 3 grid with 7 elements, index 8 becomes 0 when looped and 6
	/// otherwise; row and column are left unchanged.
	/// </summary>
	void CheckNavigationElementBounds()
	{
		if (kIsLoopedNavigation == true)
		{
			if (kNavigationElementIndex >= KTotalGuiElements)
				kNavigationElementIndex = 0;
			if (kNavigationElementIndex < 0) 
				kNavigationElementIndex = KTotalGuiElements - 1;
		}
		else
		{
			if (kNavigationElementIndex <= 0)
				kNavigationElementIndex = 0;
			if (kNavigationElementIndex >= KTotalGuiElements) 
				kNavigationElementIndex = KTotalGuiElements - 1;
		}
	}

	/// <summary>
	/// Navigable only if it is one of the four button kinds and its GameObject is active; sliders
	/// and all other types are skipped.
	/// </summary>
	bool IsVaildGuiElement(KGUIElement element)
	{
		KGUIType kElementType = element.kGuiType;
		if (kElementType == KGUIType.KGUI_BUTTON ||
		    kElementType == KGUIType.KGUI_TOGGLE_BUTTON ||
		    kElementType == KGUIType.KGUI_TEXT_BUTTON ||
		    kElementType == KGUIType.KGUI_INPUT_BUTTON)
		{
			if (element.gameObject.active == true)
				return true;
			
			return false;
		}
		
		return false;
	}
	
	/// <summary>
	/// Walks one step in the given direction (0 = current cell, 1/-1 = row up/down, 2/-2 = column
	/// right/left) and recurses past invalid or inactive cells. The recursion stops when it lands
	/// on the element it was passed: the first cell tried when navigation loops, so a full loop
	/// with nothing selectable returns null, else the previous cell, so a walk pinned at the edge
	/// returns null.
	/// </summary>
	KGUIElement GetNextActiveElement(int state, KGUIElement element = null)
	{
		// Uses the same cell as the start; a start that is not selectable continues with a row
		// step and marks itself as the stop point.
		if (state == 0)
		{
			kNavigationElementIndex = GetNavigationIndex();
			CheckNavigationElementBounds();
			// Entries are read directly; a null entry ends the walk and the method returns null.
			KGUIElement kNew = kElements[kNavigationElementIndex];
			if (kNew != null)
			{
				// END
				if (element == kNew)
					return null;
				if (IsVaildGuiElement(kNew) == true)
					return kNew;
				
				return GetNextActiveElement(1, kNew);
			}
		}
		else if (state == 1)
		{
			// At a non-looped edge the clamp returns to the current cell; with no marker yet it is
			// returned if valid, so the caller exits and re-enters the same element.
			kNavigationElementRow++;
			kNavigationElementIndex = GetNavigationIndex();
			CheckNavigationElementBounds();
			KGUIElement kNew = kElements[kNavigationElementIndex];
			if (kNew != null)
			{
				// END
				if (element == kNew)
					return null;
				if (IsVaildGuiElement(kNew) == true)
					return kNew;
				
				return GetNextActiveElement(state, kIsLoopedNavigation && element != null ? element : kNew);
			}
		}
		else if (state == -1)
		{
			kNavigationElementRow--;
			kNavigationElementIndex = GetNavigationIndex();
			CheckNavigationElementBounds();
			KGUIElement kNew = kElements[kNavigationElementIndex];
			if (kNew != null)
			{
				// END
				if (element == kNew)
					return null;
				if (IsVaildGuiElement(kNew) == true)
					return kNew;
				
				return GetNextActiveElement(state, kIsLoopedNavigation && element != null ? element : kNew);
			}
		}
		else if (state == 2)
		{
			kNavigationElementColumn++;
			kNavigationElementIndex = GetNavigationIndex();
			CheckNavigationElementBounds();
			KGUIElement kNew = kElements[kNavigationElementIndex];
			if (kNew != null)
			{
				// END
				if (element == kNew)
					return null;
				if (IsVaildGuiElement(kNew) == true)
					return kNew;
				
				return GetNextActiveElement(state, kIsLoopedNavigation && element != null ? element : kNew);
			}
		}
		else if (state == -2)
		{
			kNavigationElementColumn--;
			kNavigationElementIndex = GetNavigationIndex();
			CheckNavigationElementBounds();
			KGUIElement kNew = kElements[kNavigationElementIndex];
			if (kNew != null)
			{
				// END
				if (element == kNew)
					return null;
				if (IsVaildGuiElement(kNew) == true)
					return kNew;
				
				return GetNextActiveElement(state, kIsLoopedNavigation && element != null ? element : kNew);
			}
		}
		
		return null;
	}
	
	//-----------------------------------------------------------------------------------
	//
	// Internal Member Methods
	//
	//-----------------------------------------------------------------------------------
	void UpdateMouse(Vector2 pPosition)
	{
		// Tracks hover in slot 0: a new element under the cursor gets OnMouseEnter, and the same
		// element again gets OnMouseMove.
		KGUIElement kHoverElement = GetGuiElementFromPostion(pPosition);
		
		if (kHoverElement != null && kGuiElementSelected[0] != kHoverElement)
		{
			kGuiElementSelected[0] = kHoverElement;
			kHoverElement.OnMouseEnter();
		}
		else if (kHoverElement != null && kGuiElementSelected[0] == kHoverElement)
		{
			kHoverElement.OnMouseMove();
		}
		else if (kGuiElementSelected[0] != kHoverElement && kGuiElementSelected[0] != null)
		{
			// Reached only when nothing is under the cursor and an element was hovered; that
			// element gets OnMouseExit.
			kGuiElementSelected[0].OnMouseExit();
			kGuiElementSelected[0] = null;
		}
		else
		{
			kGuiElementSelected[0] = null;
		}
	}
	
	void UpdateTouch(Touch pTouch)
	{
		// Finger ids at or beyond MAX_TOUCHES have no slot and are ignored.
		if (pTouch.fingerId >= MAX_TOUCHES)
			return;

		if (pTouch.phase == TouchPhase.Began)
		{
			// This local shadows the navigation field; only the per-finger slot changes here.
			KGUIElement kSelectedElement = GetGuiElementFromPostion(pTouch.position);
			if (kSelectedElement != null)
			{
				kGuiElementSelected[pTouch.fingerId] = kSelectedElement;
				kSelectedElement.onTouchBegan(pTouch);
			}
			else if (kGuiElementSelected[pTouch.fingerId] != null)
			{
				// A touch that starts on empty space ends whatever this finger slot still held,
				// passing false.
				kGuiElementSelected[pTouch.fingerId].onTouchEnded(pTouch, false);
				kGuiElementSelected[pTouch.fingerId] = null;
			}
		}
		else if (pTouch.phase == TouchPhase.Moved || pTouch.phase == TouchPhase.Stationary)
		{
			KGUIElement kSelectedElement = GetGuiElementFromPostion(pTouch.position);
			// Move and stay calls reach the element only while the finger is over the element it
			// began on.
			if (kSelectedElement != null && kGuiElementSelected[pTouch.fingerId] == kSelectedElement)
			{
				if (pTouch.phase == TouchPhase.Moved)
					kGuiElementSelected[pTouch.fingerId].onTouchMoved(pTouch);
				else if (pTouch.phase == TouchPhase.Stationary)
					kGuiElementSelected[pTouch.fingerId].onTouchStay(pTouch);
			}
			else if (kGuiElementSelected[pTouch.fingerId] != null)
			{
				// Sliding off the element, or onto another one, ends the tracked element with true
				// and frees the slot.
				kGuiElementSelected[pTouch.fingerId].onTouchEnded(pTouch, true);
				kGuiElementSelected[pTouch.fingerId] = null;
			}
		}
		else if (pTouch.phase == TouchPhase.Ended || pTouch.phase == TouchPhase.Canceled)
		{
			// On lift, the second argument is false if the finger ends over its tracked element or
			// over nothing, and true if it ends over a different element.
			KGUIElement kSelectedElement = GetGuiElementFromPostion(pTouch.position);
			if (kSelectedElement != null)
			{
				if (kGuiElementSelected[pTouch.fingerId] != null)
				{
					if (kGuiElementSelected[pTouch.fingerId] != kSelectedElement)
						kGuiElementSelected[pTouch.fingerId].onTouchEnded(pTouch, true);
					else if (kGuiElementSelected[pTouch.fingerId] == kSelectedElement)
						kGuiElementSelected[pTouch.fingerId].onTouchEnded(pTouch, false);
				}
				
				kGuiElementSelected[pTouch.fingerId] = null;
			}
			else if (kGuiElementSelected[pTouch.fingerId] != null)
			{
				kGuiElementSelected[pTouch.fingerId].onTouchEnded(pTouch, false);
				kGuiElementSelected[pTouch.fingerId] = null;
			}
		}
	}
	
	KGUIElement GetGuiElementFromPostion(Vector2 kpPosition)
	{
		// Raycasts on every layer and uses only the nearest hit; if that collider's GameObject is
		// not in kElements, the result is null even when an element lies behind it.
		Ray kCameraRay = kGuiCamera.ScreenPointToRay(kpPosition);
		RaycastHit kHitInfo;

		if (Physics.Raycast(kCameraRay, out kHitInfo))
		{
			for(int kI = 0; kI < kElements.Length; kI++)
			{
				if (kElements[kI].gameObject == kHitInfo.collider.gameObject)
				{
					return kElements[kI];
				}	
			}
		}
		return null;
	}

	bool HitTest ( KGUIElement kpElement, Vector2 kpPosition )
	{
		Ray kCameraRay = kGuiCamera.ScreenPointToRay(kpPosition);
		RaycastHit kHitInfo;
		
		// Unlike GetGuiElementFromPostion this honours kGuiLayer, and it succeeds only when the
		// nearest hit on those layers is the given element.
		if (Physics.Raycast(kCameraRay, out kHitInfo, Mathf.Infinity, kGuiLayer.value))
		{
			if (kpElement.gameObject == kHitInfo.collider.gameObject)
				return true;

			return false;
		}
		
		return false;
	}

	public Rect GetScreenRect()
	{
		// With 1024 by 768 and a camera aspect of 4:3 the aspects cancel, giving x -6.67, y -5,
		// width 6.67 and height 5; any other camera aspect scales both sizes by its ratio to the
		// GUI aspect.
		float kCameraScale = 76.8f;
		float kAspectScreen = kGuiScreenWidth / kGuiScreenHeight;
		float kScreenWidth = (kGuiScreenWidth * kGuiCamera.aspect) / kAspectScreen;
		float kScreenHeight = (kGuiScreenHeight * kGuiCamera.aspect) / kAspectScreen;
		float kScreenX = (-1.0f * kScreenWidth) / (2.0f * kCameraScale);
		float kScreenY = (-1.0f * kScreenHeight) / (2.0f * kCameraScale);
		return new Rect(kScreenX, kScreenY, kScreenWidth / (2.0f * kCameraScale), kScreenHeight / (2.0f * kCameraScale));
	}

	Vector3 GetScreenToWorldPosition(Vector3 Position)
	{
		// The result depends only on the GUI size, not on Position: 1024 by 768 gives (0, 13.33,
		// 10).
		return new Vector3 (0.0f, kGuiScreenWidth / 76.8f, kGuiScreenHeight / 76.8f);
	}

	void OnDrawGizmos()
	{
		Gizmos.color = Color.white;
 
		float kWidth = 1.0f;
		float kHeight = 1.0f;
		Vector3 kPositionDir = Vector3.zero;
		Vector3 kHeightDir = Vector3.zero;
		Vector3 kCenter = Vector3.zero;
		
		Vector3 kPosition = Vector3.zero;
		
		// Draws the GUI area as a rectangle kGuiScreenWidth/76.8 wide and kGuiScreenHeight/76.8
		// high in the plane chosen by kDirectionOfGui; the positive and negative directions draw
		// the same.
		if (kDirectionOfGui == KGUIQuadDirection.X_POSITIVE ||
			kDirectionOfGui == KGUIQuadDirection.X_NEGATIVE)
		{
			// kWidth and kHeight are half extents, such as 6.67 and 5 for 1024 by 768; kCenter and
			// kPosition are two corners of the rectangle, not its centre.
			kWidth = kGuiScreenWidth / (2.0f * 76.8f);
			kHeight = kGuiScreenHeight / (2.0f * 76.8f);
			kPositionDir = Vector3.forward * kGuiScreenWidth / 76.8f;
			kHeightDir = Vector3.down * kGuiScreenHeight / 76.8f;
			
			kCenter.z = transform.position.z - kWidth;
			kCenter.y = transform.position.y + kHeight;
			kCenter.x = transform.position.x;
			
			kPosition.z = transform.position.z + kWidth;
			kPosition.y = transform.position.y + kHeight;
			kPosition.x = transform.position.x;
		}
		else if (kDirectionOfGui == KGUIQuadDirection.Y_POSITIVE ||
		         kDirectionOfGui == KGUIQuadDirection.Y_NEGATIVE)
		{
			kWidth = kGuiScreenWidth / (2.0f * 76.8f);
			kHeight = kGuiScreenHeight / (2.0f * 76.8f);
			kPositionDir = Vector3.right * kGuiScreenWidth / 76.8f;
			kHeightDir = Vector3.forward * kGuiScreenHeight / 76.8f;
			
			kCenter.z = transform.position.z - kHeight;
			kCenter.y = transform.position.y;
			kCenter.x = transform.position.x - kWidth;
			
			kPosition.z = transform.position.z - kHeight;
			kPosition.y = transform.position.y;
			kPosition.x = transform.position.x + kWidth;
		}
		else if (kDirectionOfGui == KGUIQuadDirection.Z_POSITIVE ||
		         kDirectionOfGui == KGUIQuadDirection.Z_NEGATIVE)
		{
			kWidth = kGuiScreenWidth / (2.0f * 76.8f);
			kHeight = kGuiScreenHeight / (2.0f * 76.8f);
			kPositionDir = Vector3.right * kGuiScreenWidth / 76.8f;
			kHeightDir = Vector3.up * kGuiScreenHeight / 76.8f;

			kCenter.z = transform.position.z;
			kCenter.y = transform.position.y - kHeight;
			kCenter.x = transform.position.x - kWidth;
			
			kPosition.z = transform.position.z;
			kPosition.y = transform.position.y - kHeight;
			kPosition.x = transform.position.x + kWidth;
		}
		
		// The four rays trace the edges: two start from kCenter, one runs along the far side from
		// kCenter + kHeightDir, and one starts from kPosition.
		Gizmos.DrawIcon(kCenter, name);
		Gizmos.DrawRay(kCenter, kPositionDir);
		Gizmos.DrawRay(kCenter, kHeightDir);
		Gizmos.DrawRay(kCenter + kHeightDir, kPositionDir);
		Gizmos.DrawRay(kPosition, kHeightDir);
	}
	
	bool IsSelectable(KGUIElement element)
	{
		// Differs from IsVaildGuiElement: it accepts sliders but not toggle, text or input
		// buttons, and it does not check whether the GameObject is active.
		KGUIType kElementType = element.kGuiType;
		if (kElementType == KGUIType.KGUI_BUTTON ||
			kElementType == KGUIType.KGUI_SLIDER)
		{
			return true;
		}
		
		return false;
	}
}

#endregion //Manager
