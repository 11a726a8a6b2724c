/*
 * Declares two swipe callbacks: one takes raw time and distance, the other a full
 * KGUISwipeControlEvent.
 */
using UnityEngine;

public delegate void KGUISwipeDelegate (float swipetime, float swipedistance);
public delegate void KGUISwipeEventDelegate (KGUISwipeControlEvent swipeevent);
