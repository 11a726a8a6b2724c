/*
 * A vertical list whose items scroll in three ways: by mouse or touch drag, by easing swipe
 * momentum, or by constant auto-scroll. Scrolling is either clamped between limits or wraps
 * circularly. Init maps screen input into GUI units through an inverted scale matrix and
 * subscribes OnTouchSwipe to the swipe control. Reset and InitList link the items into a ring
 * through kPrevoiusItem and kNextItem and stack them by height. All motion goes through
 * ScrollItems: Update calls it for mouse drag, swipe and auto-scroll, and onTouchMoved calls it
 * for touch drag. On release, the drag time and distance go to kSwipeControl, whose event sets the
 * swipe speed that Update applies.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIScrollSwipeList")]
public class KGUIScrollSwipeList : KGUIBaseListElement {
    public float kTouchSensitivity;
    private float kInternalTouchSensitivity;

    public float kMouseSensitivity;
    public float kInternalMouseSensitivity;

    public float kListWidth = 100;
    public float kListHeight = 100;

    public float kScrollSpeed = 0.5f;
    public float kScrollEase = 1.0f;

    public bool kIsCircularList;
    public bool kIsEnabledAutoScroll;
    private bool kInternalAutoScrollEnabled;

    public bool kIsSwipeEnabled;
    private bool kIsSwiped;


    private int kTouchFigerId = -1;
    private float kPressTimeStart;

    private bool kIsDragenabled;
    private bool kMouseDraggable;

    private float kSpeedFactor = 1f;

    private float kPreviousMousePosition;
    private float kPreviousTouchPosition;

    private KGUIManager kGuiManager;
    private BoxCollider kCollider;

    private float kTotalItemsHeight;

    public float kItemOffsetHeight;

    private float kHorizontalPosition;
    private float kDragStart;

    private float kPreviousSpeed;

    private float kSpeedTimer;
    public KGUISwipeControl kSwipeControl;

    private float kDragStartMousePosition;

    private float kScreenRatio = 1.5f;

    private float kStartDragTime;
    private bool kStartDrag;

    public KGUIAlign kFirstListItemStartAt = KGUIAlign.KGUI_BOTTOM;

    private bool kIsMouseRight = true;
    private KGUIMouseDirection kMouseDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;

    private bool kTouchDirIsRight = true;
    private KGUIMouseDirection kTouchMoveDirection = KGUIMouseDirection.KGUI_MOUSE_HRIGHT;

    public KGUILinkedListItem[] kListItems;

    private float kMousePositionWhenDirChange;

    private float kPreviousTouchDirPosition;
    protected Matrix4x4 matrix = Matrix4x4.identity;

    protected float kSwipeFactor = 1f;

    public override void Init() {
        base.Init();
        kMouseDraggable = false;
        kCollider = GetComponent<BoxCollider>();
        kGuiManager = transform.root.gameObject.GetComponent<KGUIManager>();


        if (kGuiManager != null) {
            kEvent = (KGUIEvents)kGuiManager.GetComponent<KGUIEvents>();
        }


        kGuiType = KGUIType.KGUI_LIST;

        InitElements();
        Resize();

        // The sensitivities are scaled by aspect ratio relative to 1.5. On a 1920x1080 screen the
        // ratio is about 1.78, so kMouseSensitivity 3 becomes 3 / 1.5 * 1.78, about 3.56.
        kScreenRatio = (float)Screen.width / (float)Screen.height;
        kInternalMouseSensitivity = (kMouseSensitivity / 1.5f) * kScreenRatio;
        kInternalTouchSensitivity = (kTouchSensitivity / 1.5f) * kScreenRatio;

        // kSwipeControl must be assigned before Init, since its event is subscribed here. That
        // event drives OnTouchSwipe, which arms the momentum scroll in Update.
        kSwipeControl.kSwipeEvent += new KGUISwipeControl.KGUISwipeDelegate(OnTouchSwipe);


        if (matrix == Matrix4x4.zero) {
            matrix = Matrix4x4.identity.inverse;
        }

        // The scale maps GUI resolution to the screen, and its inverse maps screen pixels back to
        // GUI units. Example: a 1920-pixel screen with GUI width 960 gives x scale 2, inverted to
        // 0.5, so pixel 1000 becomes 500. Needs kGuiManager.
        matrix = Matrix4x4.TRS(new Vector3(0, 0, 0), Quaternion.identity, new Vector3(
            ((float)Screen.width / kGuiManager.kGuiScreenWidth)
            , ((float)Screen.height / kGuiManager.kGuiScreenHeight) 
            , 1));
        matrix = matrix.inverse;
    }

    public void Start() {
        // kSwipeFactor converts a GUI-unit drag delta into scroll speed. Orthographic size 5 with
        // a ratio of 1.78 gives about 2.81.
        kSwipeFactor = kGuiManager.GetGuiCamera().orthographicSize / kScreenRatio;
        Resize();
    }

    void OnEnable() {
        Reset();
    }

    /// <summary>
    /// Clears the swipe state, re-arms auto-scroll from the inspector flag, places the first item
    /// at its alignment start, then lets InitList relink and stack the rest below it.
    /// </summary>
    public void Reset() {
        kIsSwiped = false;
        kSpeedFactor = 1;
        kSpeedTimer = 0f;

        kInternalAutoScrollEnabled = kIsEnabledAutoScroll;

        if (kListItems != null) {
            int n = kListItems.Length;

            if (n > 0) {
                Vector3 position = kListItems[0].transform.localPosition;
                position.y = GetFirstItemStartAt();
                kListItems[0].transform.localPosition = position;
            }
        }

        InitList();

    }

    /// <summary>
    /// Returns the first item's starting local y: 0 for TOP, minus kListHeight / 76.8 for BOTTOM,
    /// half that for CENTER. With kListHeight 384, BOTTOM gives -5 and CENTER gives -2.5.
    /// </summary>
    float GetFirstItemStartAt() {
        if (kFirstListItemStartAt == KGUIAlign.KGUI_TOP) {
            return 0f;
        }

        if (kFirstListItemStartAt == KGUIAlign.KGUI_BOTTOM) {
            return -(kListHeight / 76.8f);
        }

        if (kFirstListItemStartAt == KGUIAlign.KGUI_CENTER) {
            return -(kListHeight / (76.8f * 2));
        }

        return 0f;
    }

    void Resize() {
        if (kCollider != null) {
            kCollider.size = kBoundOfTheElement.size / 2;
            kCollider.center = kBoundOfTheElement.center;
        }

    }

    void Update() {
        // The y value is flipped to grow downward and then mapped through the inverted matrix, so
        // both drag paths compare positions in GUI units.
        Vector3 kMousepos = matrix.MultiplyPoint3x4(new Vector3(Input.mousePosition[0], Screen.height - Input.mousePosition[1], 1));

        if (kMouseDraggable) {
            // Moving the pointer up lowers the flipped y, so dy is positive and the items move up
            // with the pointer.
            float dy = kPreviousMousePosition - kMousepos.y;
            kPreviousMousePosition = kMousepos.y;

            ScrollItems(dy * kSwipeFactor);
        }

        if (kIsSwipeEnabled && kIsSwiped) {




            // kSpeedTimer grows by kScrollEase per second, and Lerp eases from kSpeedFactor to 1.
            // Lerp clamps at 1, so with ease 1 the value reaches exactly 1 after one second and
            // the swipe ends.
            kSpeedTimer += kScrollEase * Time.deltaTime;
            float value = Mathf.Lerp(kSpeedFactor, 1, kSpeedTimer);

            if (value == 1) {
                kIsSwiped = false;
            }

            ScrollItems(kScrollSpeed * value);
        }

        // Auto-scroll runs only while no swipe is active. The press handlers switch it off and the
        // release handlers restore the inspector setting.
        if (kInternalAutoScrollEnabled && !kIsSwiped) {
            ScrollItems(kScrollSpeed);
        }
    }

    public override void OnManagerFocus(bool state) {
        // Losing manager focus disables this component, which stops Update, and resets the list to
        // its start.
        base.enabled = state;

        if (!state) {
            Reset();
        }
    }

    void LateUpdate() {

    }

    /// <summary>
    /// speed is multiplied by Time.smoothDeltaTime and added to local y, so a positive value moves
    /// items up.
    /// </summary>
    void ScrollItems(float speed) {

        if (kListItems != null) {
            if (kIsCircularList) {
                // Circular mode first moves every item, then recycles any item past an edge. When
                // moving up, an item crossing the top is placed one previous-item height below its
                // previous neighbour. When moving down, an item crossing the bottom limit is
                // placed one own height above its next neighbour. The ring links make this
                // endless.
                foreach (KGUILinkedListItem rlist in kListItems) {
                    Vector3 tempPosition = rlist.kTransform.localPosition;
                    tempPosition.y += speed * Time.smoothDeltaTime;

                    rlist.kTransform.localPosition = tempPosition;
                }


                foreach (KGUILinkedListItem rlist in kListItems) {
                    float rTopItemPosition = rlist.kTransform.position.y - 0.5f * (rlist.kItemHeight / (76.8f));
                    float rBottomItemPosition = rlist.kTransform.position.y + 0.5f * (rlist.kItemHeight / (76.8f));

                    float rListTopPosition = kTransform.position.y + 0.5f * kBoundOfTheElement.extents.y;
                    float rListBottomPosition = kTransform.position.y + 0.5f * kBoundOfTheElement.extents.y - (kTotalItemsHeight - rlist.kItemHeight) / 76.8f;

                    if (speed > 0) {
                        if (rTopItemPosition >= rListTopPosition) {
                            rlist.kTransform.localPosition = rlist.kPrevoiusItem.kTransform.localPosition + new Vector3(0, -rlist.kPrevoiusItem.kItemHeight / (76.8f), 0);
                        }
                    }

                    if (speed < 0f) {
                        if (rBottomItemPosition <= rListBottomPosition) {
                            rlist.kTransform.localPosition = rlist.kNextItem.transform.localPosition + new Vector3(0, rlist.kItemHeight / (76.8f), 0);
                        }
                    }

                }
            } else {

                // Only the first item is moved and clamped. Each following item is then chained
                // one previous-item height below its predecessor.
                int n = kListItems.Length;
                if (n > 0) {
                    float firstItemStart = GetFirstItemStartAt();

                    Vector3 kResultPosition = kListItems[0].kTransform.localPosition;
                    kResultPosition.y += speed * Time.smoothDeltaTime;
                    // The first item's y is kept between the alignment start and
                    // (kTotalItemsHeight - kListHeight) / 76.8. Items totalling 768 in a 384 list
                    // give [0, 5] for TOP. The upper limit is tested first, so it wins when the
                    // items are shorter than the list.
                    float rListBottomPosition = (kTotalItemsHeight - kListHeight) / 76.8f;
                    if (kResultPosition.y >= rListBottomPosition) {
                        kResultPosition.y = rListBottomPosition;
                    } else if (kResultPosition.y < firstItemStart) {
                        kResultPosition.y = firstItemStart;
                    }


                    kListItems[0].kTransform.localPosition = kResultPosition;

                    for (int i = 1; i < n; ++i) {
                        Vector3 klistPosition = kListItems[i].kPrevoiusItem.kTransform.localPosition;
                        klistPosition.y -= kListItems[i].kPrevoiusItem.kItemHeight / 76.8f;
                        kListItems[i].kTransform.localPosition = klistPosition;
                    }

                }

                // After every scroll, items whose bounds leave the list's range get kActive false
                // and the rest get true.
                foreach (KGUILinkedListItem rlist in kListItems) {

                    float rTopItemPosition = rlist.kTransform.position.y - 0.5f * (rlist.kItemHeight / (76.8f));
                    float rBottomItemPosition = rlist.kTransform.position.y + 0.5f * (rlist.kItemHeight / (76.8f));

                    float rListTopPosition = kTransform.position.y + 0.5f * kBoundOfTheElement.extents.y;
                    float rListBottomPosition = kTransform.position.y - 0.5f * kBoundOfTheElement.extents.y - rlist.kItemHeight / 76.8f;

                    if (rTopItemPosition >= rListTopPosition) {
                        rlist.kActive = false;
                    } else if (rBottomItemPosition <= rListBottomPosition) {
                        rlist.kActive = false;
                    } else {

                        rlist.kActive = true;
                    }

                }
            }
        }
    }

    /// <summary>
    /// Links items in array order into a ring: item 0's previous is the last item and the last
    /// item's next is item 0. A single item links to itself. Also sums the heights into
    /// kTotalItemsHeight.
    /// </summary>
    void InitList() {
        kTotalItemsHeight = 0;

        if (kListItems != null) {
            int n = kListItems.Length;

            for (int i = 0; i < n; ++i) {
                if (i == 0) {
                    kListItems[i].kPrevoiusItem = kListItems[n - 1];
                } else {
                    int x = i - 1;
                    if (x >= 0) {
                        kListItems[i].kPrevoiusItem = kListItems[x];
                    }
                }

                int d = i + 1;
                if (d < n) {
                    kListItems[i].kNextItem = kListItems[d];
                }

                if (i == n - 1) {
                    kListItems[i].kNextItem = kListItems[0];
                }

                kTotalItemsHeight += kListItems[i].kItemHeight;


            }

            // Stacks each next item one current-item height below, starting from item 0. The loop
            // stops before the last item, so the ring link does not move item 0.
            for (int i = 0; i < n - 1; ++i) {
                KGUILinkedListItem rlist = kListItems[i];
                rlist.kNextItem.transform.localPosition = rlist.transform.localPosition + new Vector3(0, -(rlist.kItemHeight / 76.8f), 0);
            }

        }
    }

    public override void InitElements() {
        Reset();
    }

    /// <summary>
    /// Unity mouse messages are forwarded to the pressed and released handlers.
    /// </summary>
    public void OnMouseDown() {
        OnMousePressed();
    }

    void OnMouseUp() {
        OnMouseReleased();
    }

    public override void OnMouseEnter() {
    }

    public override void OnMouseMove() {
    }

    public void OnMouseMoveChangeDirection(KGUIMouseDirection direction) {
        kMouseDirection = direction;
        kDragStart = Input.mousePosition.y;
        kPressTimeStart = kStartDragTime = Time.time;
    }

    public void OnTouchSwipe(float deltatime, float deltadistance) {
        kIsSwiped = true;
        if (kSwipeControl != null) {
            kSpeedFactor = kSwipeControl.GetSwipeSpeed(deltatime, deltadistance, 10f);
        }
    }

    public override void OnMouseExit() {
         
    }

    /// <summary>
    /// A press stops auto-scroll and any swipe, and starts a drag from the mapped GUI y, so the
    /// first Update sees dy 0. kDragStart keeps the raw screen y for measuring the swipe.
    /// </summary>
    public override void OnMousePressed() {
        kStartDragTime = kPressTimeStart = Time.time;
        kMouseDraggable = true;
        kInternalAutoScrollEnabled = false;
        kIsPressed = true;
        kIsSwiped = false;
        kDragStart = Input.mousePosition.y;
        kPreviousMousePosition = Input.mousePosition.y;
        kPreviousMousePosition = matrix.MultiplyPoint3x4(new Vector3(Input.mousePosition[0], Screen.height - Input.mousePosition[1], 1)).y;
    }

    public override void OnMouseReleased() {
        kStartDrag = false;

        // Passes the duration and the raw pixel distance, positive for an upward drag, to
        // kSwipeControl, whose event may call OnTouchSwipe.
        kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_MOUSE_SWIPE, Time.time - kPressTimeStart, Input.mousePosition.y - kDragStart);

        kInternalAutoScrollEnabled = kIsEnabledAutoScroll;

        // With swipes disabled, any swipe flag set by that event is cleared.
        if (!kIsSwipeEnabled) {
            kIsSwiped = false;
        }

        kMouseDraggable = false;
        kIsPressed = false;

        kSpeedTimer = 0f;
    }

    public void OnSwipeDirectionChanged(KGUIMouseDirection swipedirection, Touch touch) {
        kDragStart = touch.position.x;
        kPressTimeStart = Time.time;

    }

    /// <summary>
    /// Only one finger is tracked: -1 means free, and other fingers are ignored until the tracked
    /// one ends.
    /// </summary>
    public override void onTouchBegan(Touch touch) {
        if (kTouchFigerId == -1) {
            kPressTimeStart = Time.time;
            kDragStart = touch.position.y;
            kTouchFigerId = touch.fingerId;
            kInternalAutoScrollEnabled = false;
            kIsDragenabled = true;
            kIsSwiped = false;

            kPreviousMousePosition = matrix.MultiplyPoint3x4(new Vector3(touch.position.x, Screen.height - touch.position.y, 1)).y;
        }
    }

    /// <summary>
    /// Computes dy like the mouse path in Update, but scrolls on each move event.
    /// </summary>
    public override void onTouchMoved(Touch touch) {
        if (kTouchFigerId == touch.fingerId) {
            if (kIsDragenabled = true) {
                Vector4 kMousepos = matrix.MultiplyPoint3x4(new Vector3(touch.position.x, Screen.height - touch.position.y, 1));
                float dy = kPreviousMousePosition - kMousepos.y;
                kPreviousMousePosition = kMousepos.y;

                ScrollItems(dy * kSwipeFactor);

                kPreviousSpeed = dy;
            }
        }
    }

    /// <summary>
    /// Only the tracked finger ends the drag: it reports the swipe, frees the finger id and
    /// restores auto-scroll.
    /// </summary>
    public override void onTouchEnded(Touch touch, bool isReleasedOutSide) {
        if (kTouchFigerId == touch.fingerId) {
            kSwipeControl.UpdateEvent(KEnumGUISwipeType.K_TOUCH_SWIPE, Time.time - kPressTimeStart, touch.position.y - kDragStart);

            if (!kIsSwipeEnabled) {
                kIsSwiped = false;
            }

            kSpeedTimer = 0f;
            kIsDragenabled = false;
            kTouchFigerId = -1;
            kInternalAutoScrollEnabled = kIsEnabledAutoScroll;
        }
    }
}
