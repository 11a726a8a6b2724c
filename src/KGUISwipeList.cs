/*
 * Moves a horizontal row of linked items in response to mouse drags, touch drags, swipes,
 * navigation buttons and optional auto-scroll. Init sizes the collider, subscribes to
 * kSwipeControl's events and reaches Reset through InitElements. Reset places the first item and
 * calls InitList, which links each item into a ring and lays each item right after its
 * predecessor. Input handlers record where and when a drag began and send distance and duration to
 * kSwipeControl on release. Its events then either set kIsSwiped with a speed factor or call
 * SnapToIndex. Update applies that state each frame, and every length is a pixel size divided by
 * 76.8.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using Random = UnityEngine.Random;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIHorizontalSwipeList")]
public sealed class KGUISwipeList : KGUIBaseListElement
{
	public float kTouchSensitivity;

	/// <summary>
	/// Set in Init as kTouchSensitivity / 1.5 times the screen aspect ratio. For example, 1.5 on a
	/// 1920x1080 screen gives 1.5 / 1.5 * 1.78 = 1.78.
	/// </summary>
	private float kInternalTouchSensitivity;

	public float kMouseSensitivity;

	private float kInternalMouseSensitivity;

	private float kScrollIndexSpeed;

	/// <summary>
	/// Lerp parameter of the snap animation in Update, which runs only while the value is at most
	/// 1. Reset sets it to 1.1 so no snap runs until a snap request sets it to 0.
	/// </summary>
	private float kSnapSpeedTimer;

	/// <summary>
	/// The first item's x at the moment a snap was requested; Update lerps from its negation.
	/// </summary>
	private float kPreviousSnapPosition;

	/// <summary>
	/// Target item index for snapping, clamped to 0..Length-1 by SnapToIndex and ScrollToIndex.
	/// </summary>
	private int kScrollIndex;

	private int kScrollPreviousIndex;

	private float kSnapDirection = 1f;

	public bool kIsCircularList;

	public bool kIsEnabledAutoScroll;

	/// <summary>
	/// Runtime copy of kIsEnabledAutoScroll. It is cleared on press or touch begin and restored
	/// from the public flag on release.
	/// </summary>
	private bool kInternalAutoScrollEnabled;

	public bool kIsSwipeEnabled;

	public bool kIsSwipeSnapEnabled;

	/// <summary>
	/// Set by OnTouchSwipe. While it is true and snapping is off, Update glides the list, and
	/// auto-scroll is held back.
	/// </summary>
	public bool kIsSwiped;

	private float kPressTimeStart;

	private bool kIsDragenabled = false;

	private bool kMouseDraggable = false;

	private float kPreviousMousePosition;

	private float kPreviousTouchPosition;

	private float kPreviousTouchDirPosition;

	private KGUIManager kGuiManager;

	private BoxCollider kCollider;

	public float kListWidth = 100f;

	public float kListHeight = 100f;

	/// <summary>
	/// Sum of every item's kItemWidth in pixels, rebuilt by InitList. Minus kListWidth, it gives
	/// the furthest leftward scroll.
	/// </summary>
	private float kTotalItemsWidth;

	public float kItemOffsetHeight = 0f;

	public float kScrollSpeed = 0.5f;

	public float kSnapGridWidth = 100f;

	public float kSnapGridEase = 1f;

	public float kScrollEase = 1f;

	/// <summary>
	/// -1 means no finger is tracked. Only the finger that began the drag can move or end it.
	/// </summary>
	private int kTouchFigerId = -1;

	public KGUIAlign kFirstListItemStartAt = KGUIAlign.KGUI_BOTTOM;

	private bool kIsMouseRight = true;

	private float kHorizontalPosition;

	private float kDragStart;

	private float kPreviousSpeed;

	private float kSpeedTimer;

	/// <summary>
	/// Speed multiplier returned by kSwipeControl for the last swipe, which Update eases back
	/// toward 1.
	/// </summary>
	private float kSpeedFactor = 1f;

	public KGUISwipeControl kSwipeControl;

	private float kScreenRatio = 1.5f;

	private float kDragStartMousePosition;

	private float kStartDragTime;

	private bool kStartDrag;

	public KGUIScrollPageNavigator kPageNavigator;

	private KGUIMouseDirection kMouseDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;

	public KGUILinkedListItem[] kListItems;

	private float kMousePositionWhenDirChange = 0f;

	private bool kTouchDirIsRight = true;

	private KGUIMouseDirection kTouchMoveDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;

	public Transform kRightNavIcon;

	public Transform kLeftNavIcon;

	/// <summary>
	/// kSwipeControl must be assigned before this runs, because its events are subscribed
	/// unconditionally at the end.
	/// </summary>
	public override void Init()
	{
		base.Init();
		kMouseDraggable = false;
		kCollider = GetComponent<BoxCollider>();
		kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();

		if (kGuiManager != null)
		{
			kEvent = kGuiManager.GetComponent<KGUIEvents>();
		}

		kGuiType = KGUIType.KGUI_LIST;
		InitElements();
		Resize();

		// Replaces the 1.5 default with the real aspect ratio, so the sensitivities below scale
		// relative to a 1.5 ratio.
		kScreenRatio = (float)Screen.width / (float)Screen.height;

		kInternalMouseSensitivity = kMouseSensitivity / 1.5f * kScreenRatio;
		kInternalTouchSensitivity = kTouchSensitivity / 1.5f * kScreenRatio;

		kSwipeControl.kSwipeEvent += OnTouchSwipe;
		kSwipeControl.kSwipeObjectEvent += OnTouchSwipeObject;
	}

	void OnEnable()
	{
		Reset();
	}

	/// <summary>
	/// Returns the list to index 0 with no glide. Only the first item is placed here, and InitList
	/// then chains every other item off it, so the order of these two steps matters.
	/// </summary>
	public void Reset()
	{
		kSnapDirection = 1f;
		kSnapSpeedTimer = 1.1f;
		kScrollIndexSpeed = 0f;
		kIsSwiped = false;

		kSpeedFactor = 1f;
		kSpeedTimer = 0f;
		kScrollIndex = 0;

		kScrollPreviousIndex = kScrollIndex;

		kInternalAutoScrollEnabled = kIsEnabledAutoScroll;

		// With auto-scroll on, the timer is zeroed, so with snapping enabled Update animates to
		// index 0 once.
		if (kInternalAutoScrollEnabled)
		{
			kSnapSpeedTimer = 0f;
		}

		if (kListItems != null)
		{
			int kItemSize = kListItems.Length;

			if (kItemSize > 0)
			{
				Vector3 kPosition = kListItems[0].transform.localPosition;
				kPosition.x = GetFirstItemStartAt();
				kListItems[0].transform.localPosition = kPosition;
			}
		}

		InitList();

		if (kPageNavigator != null)
		{
			kPageNavigator.Reset();
			kPageNavigator.SetIndex(kScrollIndex);
		}
	}

	/// <summary>
	/// Gives the largest x the first item may reach, which also serves as the right-hand clamp when
	/// scrolling. With kListWidth 100, TOP gives 0, BOTTOM gives about 1.30 and CENTER gives about
	/// 0.65.
	/// </summary>
	private float GetFirstItemStartAt()
	{
		if (kFirstListItemStartAt == KGUIAlign.KGUI_TOP)
		{
			return 0.0f;
		}

		if (kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM)
		{
			return kListWidth / 76.8f;
		}

		if (kFirstListItemStartAt == KGUIAlign.KGUI_CENTER)
		{
			return kListWidth / (76.8f * 2.0f);
		}

		return 0.0f;
	}

	/// <summary>
	/// Sizes the collider to the list and offsets its center so the box spans right and down from
	/// the transform origin. A 100x100 list gets size 1.30 and center (0.65, -0.65).
	/// </summary>
	private void Resize()
	{
		if (kCollider != null)
		{
			Vector3 kCenter = kCollider.center;
			Vector3 kSize = kCollider.size;

			kSize.y = kListHeight / 76.8f;
			kSize.x = kListWidth / 76.8f;
			kCollider.size = kSize;

			kCenter.y = -kSize.y / 2.0f;
			kCenter.x = kSize.x / 2.0f;

			kCollider.center = kCenter;
		}
	}

	void Update()
	{
		if (kIsSwipeEnabled)
		{
			if (kIsSwipeSnapEnabled)
			{
				// Snap mode: once SnapToIndex, ScrollToIndex or SnapToParentIndex zeroes the
				// timer, the first item moves from its old x to minus kScrollIndex grid widths
				// over 1/kSnapGridEase seconds.
				if (kSnapSpeedTimer <= 1f)
				{
					float kPosition = kScrollIndex * (kSnapGridWidth / 76.8f);
					kSnapSpeedTimer += kSnapGridEase * Time.deltaTime;
					// The start uses the negated previous x because SnapScrollItemByDirection
					// negates the result. With 100 px cells and index 2, the target is about 2.60
					// and the list ends at x of about -2.60.
					float p = Mathf.Lerp(-kPreviousSnapPosition, kPosition, kSnapSpeedTimer);
					// On the final frame the position is set exactly and the page navigator learns
					// the new index. The timer then stays above 1, so the branch stops.
					if (kSnapSpeedTimer >= 1f)
					{
						if (kPageNavigator != null)
						{
							kPageNavigator.SetIndex(kScrollIndex);
						}

						p = kPosition;
					}

					SnapScrollItemByDirection(-1f, p);
				}
			}
			else
			{
				if (kIsSwiped)
				{
					kSpeedTimer += kScrollEase * Time.deltaTime;
					// The factor moves from the swipe's kSpeedFactor to 1 as the timer grows. Lerp
					// clamps at a timer of 1 and returns exactly 1, which ends the glide; with
					// kScrollEase 1 this takes one second.
					float kFactor = Mathf.Lerp(kSpeedFactor, 1f, kSpeedTimer);

					if (kFactor == 1f)
					{
						kIsSwiped = false;
					}

					ScrollItems(kScrollSpeed, kFactor);
				}
			}
		}

		// Auto-scroll moves items toward negative x at kScrollSpeed. It runs whether or not
		// swiping is enabled, but never during a glide.
		if (kInternalAutoScrollEnabled && !kIsSwiped)
		{
			ScrollItems(-kScrollSpeed, 1f);
		}
	}

	private void LateUpdate()
	{

	}

	/// <summary>
	/// Places the first item at direction * position, clamped to the scroll range, and chains the
	/// rest off it. For example, with items totalling 500 px in a 100 px list, x stays within
	/// [-5.21, 1.30] for BOTTOM alignment.
	/// </summary>
	private void SnapScrollItemByDirection(float direction, float position)
	{
		if (kListItems != null)
		{
			int kItemSize = kListItems.Length;

			if (kItemSize > 0)
			{
				float kFirstListItemDragAt = GetFirstItemStartAt();
				Vector3 kPosition = Vector3.zero;
				kPosition.x = direction * position;
				float kMaxScrollSize = (kTotalItemsWidth - kListWidth) / 76.8f;

				if (kPosition.x <= -kMaxScrollSize)
				{
					kPosition.x = -kMaxScrollSize;
				}
				else if (kPosition.x >= kFirstListItemDragAt)
				{
					kPosition.x = kFirstListItemDragAt;
				}

				kListItems[0].transform.localPosition = kPosition;

				for (int i = 1; i < kItemSize; i++)
				{
					Vector3 kItemPosition = kListItems[i].kPrevoiusItem.transform.localPosition;
					kItemPosition.x += kListItems[i].kPrevoiusItem.kItemWidth / 76.8f;
					kListItems[i].transform.localPosition = kItemPosition;
				}
			}

			for (int i = 0; i < kListItems.Length; i++)
			{
				KGUILinkedListItem kLinkedListItem = kListItems[i];
				Vector3 kTranslate = kLinkedListItem.transform.localPosition;
				float kItemPositionX = kLinkedListItem.kItemWidth / 76.8f;
				float kTranslateX = kTranslate.x + kItemPositionX;

				// Visibility window: an item is deactivated once its right edge is more than 1.5
				// of its own widths left of 0, or more than three list widths right. A 100 px item
				// turns off at a right edge of about -1.95 or below.
				if (kTranslateX <= -(1.5f * kItemPositionX))
				{
					kLinkedListItem.kActive = false;
				}
				else if (kTranslateX > 3.0f * kListWidth / 76.8f)
				{
					kLinkedListItem.kActive = false;
				}
				else if (!kLinkedListItem.kActive)
				{
					kLinkedListItem.kActive = true;
				}

			}
		}
	}

	/// <summary>
	/// Shifts items by speed * speedfactor * deltaTime. Callers therefore pass a speed per second,
	/// including the per-frame touch delta from onTouchMoved.
	/// </summary>
	private float ScrollItems(float speed, float speedfactor)
	{
		if (kListItems != null)
		{
			// Circular mode moves every item independently, then wraps items that leave either
			// end, using the ring links from InitList.
			if (kIsCircularList)
			{
				for (int i = 0; i < kListItems.Length; i++)
				{
					KGUILinkedListItem kLinkedListItem = kListItems[i];
					Vector3 kTranslate = kLinkedListItem.transform.localPosition;
					kTranslate.x += speed * speedfactor * Time.deltaTime;
					kLinkedListItem.transform.localPosition = kTranslate;
				}

				for (int i = 0; i < kListItems.Length; i++)
				{
					KGUILinkedListItem kLinkedListItem = kListItems[i];
					Vector3 kTranslate = kLinkedListItem.transform.localPosition;

					float kItemPositionX = (kLinkedListItem.kItemWidth / 76.8f);
					float kTranslateX = kTranslate.x + kItemPositionX;

					// An item whose right edge passes three of its widths left of 0 is moved to
					// sit just right of its ring predecessor, which puts it at the far end.
					if (kTranslateX < -(3.0f * kItemPositionX))
					{
						kLinkedListItem.transform.localPosition = kLinkedListItem.kPrevoiusItem.transform.localPosition;
						kLinkedListItem.transform.localPosition += new Vector3(kLinkedListItem.kPrevoiusItem.kItemWidth / 76.8f, 0, 0);
					}

					// An item whose right edge passes the total width less its own width and
					// kItemOffsetHeight is moved to sit just left of its ring successor.
					if (kTranslateX >= ((kTotalItemsWidth - kLinkedListItem.kItemWidth - kItemOffsetHeight) / 76.8f))
					{
						kLinkedListItem.transform.localPosition = kLinkedListItem.kNextItem.transform.localPosition;
						kLinkedListItem.transform.localPosition += new Vector3(-(kLinkedListItem.kItemWidth / 76.8f), 0, 0);
					}
				}
			}
			else
			{
				// Non-circular mode moves only the first item, clamps it like
				// SnapScrollItemByDirection, and rebuilds each later position from its
				// predecessor, so items never overlap or gap.
				int kItemSize = kListItems.Length;

				if (kItemSize > 0)
				{
					float kFirstListItemDragAt = GetFirstItemStartAt();
					Vector3 kPosition = kListItems[0].transform.localPosition;
					kPosition.x += speed * speedfactor * Time.deltaTime;
					float kMaxScrollSize = (kTotalItemsWidth - kListWidth) / 76.8f;

					if (kPosition.x <= -kMaxScrollSize)
					{
						kPosition.x = -kMaxScrollSize;
					}
					else if (kPosition.x >= kFirstListItemDragAt)
					{
						kPosition.x = kFirstListItemDragAt;
					}

					kListItems[0].transform.localPosition = kPosition;

					for (int i = 1; i < kItemSize; i++)
					{
						Vector3 kItemPosition = kListItems[i].kPrevoiusItem.transform.localPosition;
						kItemPosition.x += kListItems[i].kPrevoiusItem.kItemWidth / 76.8f;
						kListItems[i].transform.localPosition = kItemPosition;
					}
				}

				for (int i = 0; i < kListItems.Length; i++)
				{
					KGUILinkedListItem kLinkedListItem = kListItems[i];
					Vector3 kTranslate = kLinkedListItem.transform.localPosition;
					float kItemPositionX = kLinkedListItem.kItemWidth / 76.8f;
					float kTranslateX = kTranslate.x + kItemPositionX;

					if (kTranslateX <= -(1.5f * kItemPositionX))
					{
						kLinkedListItem.kActive = false;
					}
					else if (kTranslateX > 3.0f * kListWidth / 76.8f)
					{
						kLinkedListItem.kActive = false;
					}
					else if (!kLinkedListItem.kActive)
					{
						kLinkedListItem.kActive = true;
					}
				}
			}

			// Returns the first item's x; an empty array gives 0.
			return kListItems.Length > 0 ? kListItems[0].transform.localPosition.x : 0.0f;
		}

		return 0.0f;
	}

	/// <summary>
	/// Links the items into a ring, with the first item's predecessor being the last and the last
	/// item's successor being the first. It sums the widths and lays items out left to right. A
	/// single item links to itself, and an empty array leaves the width at 0.
	/// </summary>
	private void InitList()
	{
		kTotalItemsWidth = 0;

		if (kListItems != null)
		{
			int kItemSize = kListItems.Length;

			for (int i = 0; i < kItemSize; i++)
			{
				if (i == 0)
				{
					kListItems[i].kPrevoiusItem = kListItems[kItemSize - 1];
				}
				else
				{
					int kPrevoiusIndex = i - 1;

					if (kPrevoiusIndex >= 0)
					{
						kListItems[i].kPrevoiusItem = kListItems[kPrevoiusIndex];
					}
				}

				int kNextIndex = i + 1;

				if (kNextIndex < kItemSize)
				{
					kListItems[i].kNextItem = kListItems[kNextIndex];
				}

				if (i == kItemSize - 1)
				{
					kListItems[i].kNextItem = kListItems[0];
				}

				kTotalItemsWidth += kListItems[i].kItemWidth;
			}

			// The loop stops one short so that the last item's wraparound link never moves the
			// first item.
			for (int i = 0; i < kItemSize - 1; i++)
			{
				KGUILinkedListItem kLinkedListItem = kListItems[i];
				kLinkedListItem.kNextItem.transform.localPosition = kLinkedListItem.transform.localPosition + new Vector3(kLinkedListItem.kItemWidth / 76.8f, 0, 0);
			}
		}
	}

	public override void InitElements()
	{
		Reset();
	}

	public void OnMouseDown()
	{
		OnMousePressed();
	}

	private void OnMouseUp()
	{
		OnMouseReleased();
	}

	public override void OnMouseEnter()
	{

	}

    public override void OnMouseMove()
    {
        if (kSwipeControl != null)
        {
            kSwipeControl.OnTouchMoved(Input.mousePosition);
        }
    }

	/// <summary>
	/// Picks a new target index from the current positions and starts a snap. If no item qualifies,
	/// it steps one index from the previous target instead: +1 for direction -1 and -1 for
	/// direction 1.
	/// </summary>
	private void SnapToIndex(float direction)
	{
		if (kListItems != null && kListItems.Length > 0)
		{
			kSnapDirection = direction;
			kPreviousSnapPosition = kListItems[0].transform.localPosition.x;
			kScrollPreviousIndex = kScrollIndex;
			kScrollIndex = FindCurrentScrollIndex(direction);

			if (kScrollIndex == -1)
			{
				if (direction == -1f)
				{
					kScrollIndex = kScrollPreviousIndex;
					kScrollIndex++;
				}
				else
				{
					if (direction == 1f)
					{
						kScrollIndex = kScrollPreviousIndex;
						kScrollIndex--;
					}
				}
			}

			if (kScrollIndex <= 0)
			{
				kScrollIndex = 0;
			}

			if (kScrollIndex >= kListItems.Length)
			{
				kScrollIndex = kListItems.Length - 1;
			}

			kScrollIndexSpeed = 1f;
			kSnapSpeedTimer = 0f;
		}
	}

	/// <summary>
	/// Navigation-button variant of SnapToIndex. For directions ±1, the result of
	/// FindCurrentScrollIndex is overwritten, so the index moves exactly one step before clamping.
	/// It returns early for a one-item list.
	/// </summary>
	private void ScrollToIndex(float direction)
	{
		if (kListItems != null)
		{
			if (kScrollIndex == 0 && kScrollIndex == kListItems.Length - 1)
			{
				return;
			}

			kSnapDirection = direction;
			kPreviousSnapPosition = kListItems[0].transform.localPosition.x;
			kScrollPreviousIndex = kScrollIndex;
			kScrollIndex = FindCurrentScrollIndex(direction);

			if (direction == -1f)
			{
				kScrollIndex = kScrollPreviousIndex;
				kScrollIndex++;
			}
			else
			{
				if (direction == 1f)
				{
					kScrollIndex = kScrollPreviousIndex;
					kScrollIndex--;
				}
			}

			if (kScrollIndex <= 0)
			{
				kScrollIndex = 0;
			}

			if (kScrollIndex >= kListItems.Length)
			{
				kScrollIndex = kListItems.Length - 1;
			}

			kScrollIndexSpeed = 1f;
			kSnapSpeedTimer = 0f;
		}
	}

	/// <summary>
	/// For direction -1, returns one past the first item whose right edge lies in [0, list width).
	/// With 100 px items and the first at x -1.5, item 1's right edge is 1.1, so the result is 2.
	/// For other directions, it returns the first item whose left edge lies in (-list width, 0], or
	/// -1 if none does.
	/// </summary>
	private int FindCurrentScrollIndex(float direction)
	{
		float kProjectedListWidth = kListWidth / 76.8f;

		for (int i = 0; i < kListItems.Length; i++)
		{
			if (direction == -1f)
			{
				float kProjectedPosition = kListItems[i].transform.localPosition.x + (kListItems[i].kItemWidth / 76.8f);
				if (kProjectedPosition < kProjectedListWidth && kProjectedPosition >= 0.0f)
				{
					return i + 1;
				}
			}
			else
			{
				float kProjectedPosition = kListItems[i].transform.localPosition.x;
				if (kProjectedPosition > -kProjectedListWidth && kProjectedPosition <= 0.0f)
				{
					return i;
				}
			}
		}

		return -1;
	}

	/// <summary>
	/// Starts a snap back to the current index from the current position. Releases that
	/// kSwipeControl does not count as a swipe use this.
	/// </summary>
	private void SnapToParentIndex()
	{
		if (kListItems != null && kListItems.Length > 0)
		{
			kPreviousSnapPosition = kListItems[0].transform.localPosition.x;
			kScrollIndexSpeed = 1f;
			kSnapSpeedTimer = 0f;
		}
	}

	/// <summary>
	/// Moving kDragStart to the reversal point makes the release distance count only the final
	/// stroke.
	/// </summary>
	public void OnMouseMoveChangeDirection(KGUIMouseDirection direction)
	{
		kMouseDirection = direction;
		kDragStart = Input.mousePosition.x;
	}

	/// <summary>
	/// For example, dragging from x 100 to 300 and back reverses at about 290, so a release at 200
	/// reports -90 instead of +100.
	/// </summary>
	public void OnSwipeDirectionChanged(KGUIMouseDirection swipedirection, Touch touch)
	{
		kDragStart = touch.position.x;
	}

	public void OnTouchSwipe(float deltatime, float deltadistance)
	{
		kIsSwiped = true;

		if (kSwipeControl != null)
		{
			kSpeedFactor = kSwipeControl.GetSwipeSpeed(deltatime, deltadistance, 10f);
		}
	}

	public void OnTouchSwipeObject(KGUISwipeControlEvent e)
	{
		SnapToIndex(e.kDirectionX);
	}

	public override void OnMouseExit()
	{

	}

	/// <summary>
	/// Pressing pauses auto-scroll and stops any glide. It stores the press time and x that
	/// OnMouseReleased measures against.
	/// </summary>
	public override void OnMousePressed()
	{
		if (kSwipeControl != null)
		{
			kSwipeControl.OnTouchBegin(Input.mousePosition);
		}

		kStartDragTime = kPressTimeStart = Time.time;
		kMouseDraggable = true;
		kInternalAutoScrollEnabled = false;
		kIsPressed = true;
		kIsSwiped = false;
		kDragStart = Input.mousePosition.x;
		kPreviousMousePosition = Input.mousePosition.x;
	}

	/// <summary>
	/// The drag distance and press duration go to kSwipeControl. If it reports no swipe, the list
	/// snaps back to its current index. Auto-scroll resumes afterwards.
	/// </summary>
	public override void OnMouseReleased()
	{
		if (kSwipeControl != null)
		{
			kSwipeControl.OnTouchEnded(Input.mousePosition);
		}

		kStartDrag = false;

        float kDeltaDistance = (Input.mousePosition.x - kDragStart);
        bool kResult = kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_MOUSE_SWIPE, Time.time - kPressTimeStart, kDeltaDistance);

		if (!kResult)
		{
			SnapToParentIndex();
		}

		kInternalAutoScrollEnabled = kIsEnabledAutoScroll;

		if (!kIsSwipeEnabled)
		{
			kIsSwiped = false;
		}

		kMouseDraggable = false;
		kIsPressed = false;
		kSpeedTimer = 0f;
	}

	/// <summary>
	/// A second finger is ignored while one is already tracked.
	/// </summary>
	public override void onTouchBegan(Touch touch)
	{
		if (kTouchFigerId == -1)
		{
			kPressTimeStart = Time.time;
			kDragStart = touch.position.x;
			kPreviousTouchPosition = touch.position.x;
			kTouchFigerId = touch.fingerId;
			kInternalAutoScrollEnabled = false;
			kIsDragenabled = true;
			kIsSwiped = false;
		}
	}

	/// <summary>
	/// The tracked finger drags the list directly by its frame delta times the touch sensitivity.
	/// Reversals reset the drag start through OnSwipeDirectionChanged.
	/// </summary>
	public override void onTouchMoved(Touch touch)
	{
		if (kTouchFigerId == touch.fingerId)
		{
			if (kIsDragenabled)
			{
				if (kPreviousTouchDirPosition > touch.position.x && kTouchDirIsRight)
				{
					kTouchDirIsRight = false;
					OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HRIGHT, touch);
				}
				else
				{
					if (kPreviousTouchDirPosition < touch.position.x && !kTouchDirIsRight)
					{
						kTouchDirIsRight = true;
						OnSwipeDirectionChanged(KGUIMouseDirection.KGUI_MOUSE_HLEFT, touch);
					}
				}

				ScrollItems(touch.deltaPosition.x * kInternalTouchSensitivity, 1f);
				kPreviousTouchDirPosition = touch.position.x;
			}
		}
	}

	/// <summary>
	/// Mirrors OnMouseReleased for the tracked finger, then frees the finger slot so a new touch
	/// can begin.
	/// </summary>
	public override void onTouchEnded(Touch touch, bool isReleasedOutSide)
	{
		if (kTouchFigerId == touch.fingerId)
		{
			float kDeltaDistance = (touch.position.x - kDragStart);
			bool kResult = kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_TOUCH_SWIPE, Time.time - kPressTimeStart, kDeltaDistance);

			if (!kResult)
			{
				SnapToParentIndex();
			}

			if (!kIsSwipeEnabled)
			{
				kIsSwiped = false;
			}

			kSpeedTimer = 0f;
			kIsDragenabled = false;
			kTouchFigerId = -1;
			kInternalAutoScrollEnabled = kIsEnabledAutoScroll;
		}
	}

	/// <summary>
	/// L1 steps back one index and R1 steps forward, each shrinking its icon to 0.85 while held.
	/// Releasing either button restores the icon's scale to 1.
	/// </summary>
	public override void OnGuiNavigationEvent(int button, bool state)
	{
		if (state)
		{
			if (button == (int)KGUINavigationButton.K_BIND_L1)
			{
				ScrollToIndex(1f);

				if (kLeftNavIcon)
				{
					kLeftNavIcon.localScale = new Vector3(0.85f, 0.85f, 0.85f);
				}
			}
			else
			{
				if (button == (int)KGUINavigationButton.K_BIND_R1)
				{
					ScrollToIndex(-1f);

					if (kRightNavIcon)
					{
						kRightNavIcon.localScale = new Vector3(0.85f, 0.85f, 0.85f);
					}
				}
			}
		}
		else
		{
			if (button == (int)KGUINavigationButton.K_BIND_L1)
			{
				if (kLeftNavIcon)
				{
					kLeftNavIcon.localScale = new Vector3(1f, 1f, 1f);
				}
			}

			if (button == (int)KGUINavigationButton.K_BIND_R1)
			{
				if (kRightNavIcon)
				{
					kRightNavIcon.localScale = new Vector3(1f, 1f, 1f);
				}
			}
		}
	}

	public override void OnGuiEnter()
	{

	}

	public override void OnGuiExit()
	{

	}

	public override void OnGuiReleased()
	{

	}

	public override void OnGuiPressed()
	{

	}
}
