/*
 * Holds swipe thresholds and turns a measured swipe into events and a speed. UpdateEvent takes a
 * swipe's type, duration and signed distance and checks it against the mouse or touch thresholds.
 * When a swipe passes, it raises kSwipeEvent and kSwipeObjectEvent through PostEvent.
 * GetSwipeSpeed separately maps a duration and distance to a clamped speed. The touch callbacks
 * only convert and log positions.
 */
using UnityEngine;

[System.Serializable]
public class KGUISwipeControl
{
    public bool kInitOnStart = true;
    [HideInInspector]
    public int kMaxValue = 1;
    [HideInInspector]
    public int kCurrentValue;
    [HideInInspector]
    public float kSmoothValue;
    [HideInInspector]
    public Rect kSwipeRegion = new Rect(0, 0, 100, 100);
    [HideInInspector]
    public float kPartWidth = 0;
    [HideInInspector]
    public float kDpi = 1.0f;
    public bool kIsInfinityTime = false;
    public float kMaxSwipeSpeed;
    public float kMouseMinTime;
    public float kMouseMinDistance;
    public float kTouchMinTime;
    public float kTouchMinDistance;


    public void Init()
    {

    }
    public delegate void KGUISwipeDelegate(float touchTime, float distance);
    public event KGUISwipeDelegate kSwipeEvent;
    public delegate void KGUISwipeEventDelegate(KGUISwipeControlEvent eventSwipe);
    public event KGUISwipeEventDelegate kSwipeObjectEvent;
    
    public virtual void OnTouchBegin(Vector2 position)
    {
        Debug.Log("OnTouchBegin:" + position);
        // Flips y from bottom-left screen space to top-left GUI space; matrix stays identity in
        // this class, so _tPos equals _pos.
        Vector3 _pos = new Vector3(position.x, Screen.height - position.y, 0);
        Vector3 _tPos = matrix.inverse.MultiplyPoint3x4(_pos);
        Debug.Log("pos:" + _pos);
        Debug.Log("tPos:" + _tPos);
    }
    
    public virtual void OnTouchMoved(Vector2 position)
    {
        Debug.Log(position);
    }

    public virtual void OnTouchEnded(Vector2 position)
    {
        Debug.Log("OnTouchEnded:" + position);
    }

    private void PostEvent(float time, float distance)
    {
        // kSwipeEvent fires first, and the event object is built only when kSwipeObjectEvent has
        // subscribers.
        if (kSwipeEvent != null)
            kSwipeEvent(time, distance);
        if (kSwipeObjectEvent != null)
        {
            KGUISwipeControlEvent eventSwipe = new KGUISwipeControlEvent();
            eventSwipe.kDirectionX = Mathf.Sign(distance);
            eventSwipe.kDirectionY = Mathf.Sign(distance);
            eventSwipe.kSwipeDistance = distance;
            eventSwipe.kSwipeTime = time;
            kSwipeObjectEvent(eventSwipe);
        }
    }

    private Matrix4x4 matrix = Matrix4x4.identity;
    public bool UpdateEvent(KEnumGUISwipeType type, float swipetime, float swipedistance)
    {
        // Thresholds test the absolute distance, so swipes in either direction count, while the
        // signed value is passed on to listeners.
        float axs = Mathf.Abs(swipedistance);
        switch (type)
        {
            case KEnumGUISwipeType.K_MOUSE_SWIPE:
                // With kIsInfinityTime set, duration is ignored; otherwise the swipe must also be
                // quicker than kMouseMinTime.
                if (kIsInfinityTime)
                {
                    if (axs > kMouseMinDistance)
                    {
                        PostEvent(swipetime, swipedistance);
                        return true;
                    }
                }
                else
                {
                    if (swipetime < kMouseMinTime && axs > kMouseMinDistance)
                    {
                        PostEvent(swipetime, swipedistance);
                        return true;
                    }
                }
                break;
            case KEnumGUISwipeType.K_TOUCH_SWIPE:
                if (kIsInfinityTime)
                {
                    if (axs > kTouchMinDistance)
                    {
                        PostEvent(swipetime, swipedistance);
                        return true;
                    }
                }
                else
                {
                    if (swipetime < kTouchMinTime && axs > kTouchMinDistance)
                    {
                        PostEvent(swipetime, swipedistance);
                        return true;
                    }
                }
                break;
            case KEnumGUISwipeType.K_JOY_SWIPE:
                if(swipetime > kMouseMinTime && swipedistance > kMouseMinDistance)
                {
                }
                break;
        }
        // Returns false whenever no event was raised, including every K_JOY_SWIPE call.
        return false;
    }

    public float GetSwipeSpeed(float delattime, float deltadistance, float d)
    {
        float _s = 0.0f;
        float _t = delattime;
        // Duration is clamped to 0..1, so the lerped scale stays between 3 for an instant swipe
        // and 0.5 for one second or more.
        if (_t >= 1.0f)
        {
            _t = 1.0f;
        }
        if (_t <= 0.0f)
        {
            _t = 0.0f;
        }
        float _ss = Mathf.Lerp(3.0f, 0.5f, _t);
        _s = ((float)deltadistance * _ss) / d;
        // Magnitudes under 1.2 snap to plus or minus 1, and zero becomes +1. Example: t 0.5 gives
        // scale 1.75, so distance 200 over d 100 gives 3.5, while distance 40 gives 0.7, which
        // snaps to 1.
        if (_s >= -1.2f && _s < 0.0f)
        {
            _s = -1.0f;
        }
        if (_s >= 0.0f && _s < 1.2f)
        {
            _s = 1.0f;
        }
        // The plus or minus kMaxSwipeSpeed clamp runs after the snap, so it decides the final
        // value.
        if (_s > kMaxSwipeSpeed)
        {
            _s = kMaxSwipeSpeed;
        }
        if (_s < -kMaxSwipeSpeed)
        {
            _s = -kMaxSwipeSpeed;
        }
        return _s;
    }
}
