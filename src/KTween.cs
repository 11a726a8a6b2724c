/*
 * Runs tweens, small per-frame animations of a GameObject, under a manager that drives their
 * OnEnter, OnLoop and OnExit hooks. KTweenManager.AddTween calls OnEnter and OnUpdate calls OnLoop
 * each frame. When a tween sets kIsTweenEnd, the manager raises its own end event, calls OnExit
 * and drops the tween. Each tween reports to an optional KTweenEvents, while the manager reports
 * the tween's KTweenObject to an optional KTweenManagerEvent. The concrete tweens fade a
 * MeshRenderer's alpha, move a transform along per-axis curves, or snap two axes to an end
 * position after a delay.
 */
using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// The manager's OnUpdate finishes a tween only after the tween's OnLoop leaves kIsTweenEnd true.
/// </summary>
public abstract class KTween
{
	public string kTweenName;
	public KTweenTypes kTypes;
	public bool	kIsTweenEnd = false;
	/// <summary>
	/// Stays null until SetObject is called; the manager passes it to KTweenManagerEvent whether it
	/// is set or not.
	/// </summary>
	private KTweenObject kTweenObject;
	protected KTweenEvents kEventCallback;
	
	public virtual void OnEnter()
	{
	}
	
	public virtual void OnLoop()
	{
	}
	
	public virtual void OnExit()
	{
	}
	
	public void SetObject(KTweenObject tobject)
	{
		kTweenObject = tobject;
	}

	public KTweenObject GetObject()
	{
		return kTweenObject;
	}

}

public class KTweenObject
{
   protected KEnumTweenObject kType;

   public KEnumTweenObject GetTweenType()
   {
       return kType;
   }
}

/// <summary>
/// Per-tween callbacks; the GameObject overloads are raised only by the fade tweens, and only when
/// their object exists.
/// </summary>
public abstract class KTweenEvents
{
	public virtual void OnTweenStart()
	{
	}
	
	public virtual void OnTween()
	{
	}
	
	public virtual void OnTweenEnd()
	{
	}
	
	public virtual void OnTweenStart(GameObject gameobject)
	{
	}
	
	public virtual void OnTweenEnd(GameObject gameobject)
	{
	}
}

/// <summary>
/// Manager-level receiver; as a MonoBehaviour it can be a scene component passed to a constructor
/// or to SetEventReceiver.
/// </summary>
public abstract class KTweenManagerEvent : MonoBehaviour
{
	public virtual void OnTweenStart(KTweenObject tweenObject)
	{
	}
	
	public virtual void OnTweenEnd(KTweenObject tweenObject)
	{
	}
}

public class KTweenManager
{
	/// <summary>
	/// Holds KTween instances in insertion order; each entry is cast back to KTween when it is
	/// updated.
	/// </summary>
	public ArrayList kTween = new ArrayList();
	public KTweenManagerEvent kManagerEvent;
	/// <summary>
	/// When true, only index 0 is updated, and adding a tween ends the current head first.
	/// </summary>
	public bool kIsPushPopLoopOrder;
	
	public KTweenManager ()
	{
		kManagerEvent = null;
		kIsPushPopLoopOrder = false;
	}
	
	public KTweenManager(bool isPushPopLoopOrder)
	{
		kManagerEvent = null;
		kIsPushPopLoopOrder = isPushPopLoopOrder;
	}
	
	public KTweenManager (KTweenManagerEvent tweencallback)
	{
		kManagerEvent = tweencallback;
		kIsPushPopLoopOrder = false;
	}	
	
	public KTweenManager (KTweenManagerEvent tweencallback,bool isPushPopLoopOrder)
	{
		kManagerEvent = tweencallback;
		kIsPushPopLoopOrder = isPushPopLoopOrder;
	}
	
	public void SetEventReceiver(KTweenManagerEvent tweencallback)
	{
		kManagerEvent = tweencallback;
	}
	
	public void AddTween(KTween tween)
	{
		// In push-pop mode the head tween is marked ended, reported and exited before the new one
		// is appended, so adding B while A runs gives A's OnExit, then B's OnEnter.
		if(kIsPushPopLoopOrder)
		{
			if(kTween.Count > 0)
			{
				KTween ktween = (KTween)kTween[0];
				ktween.kIsTweenEnd = true;
				
				if(kManagerEvent != null)
				{				
					kManagerEvent.OnTweenEnd(ktween.GetObject());
				}
				ktween.OnExit();
				RemoveTween(0);
			}
			kTween.Add(tween);

			// The tween's OnEnter runs before the manager's OnTweenStart, so the receiver sees a
			// tween that has already started.
			tween.OnEnter();
			
			if(kManagerEvent != null)
			{				
				kManagerEvent.OnTweenStart(tween.GetObject());
			}
		}
		else
		{
			kTween.Add(tween);
			tween.OnEnter();

			if(kManagerEvent != null)
			{				
				kManagerEvent.OnTweenStart(tween.GetObject());
			}
		}
	}
	
	/// <summary>
	/// Removes the first matching entry without calling OnExit or any event; setting the parameter
	/// to null changes only this method's local reference.
	/// </summary>
	public void RemoveTween(KTween tween)
	{
		kTween.Remove(tween);
		tween = null;
	}
	
	/// <summary>
	/// Drops every tween without calling OnExit or any end event.
	/// </summary>
	public void RemoveAll()
	{
		if(kTween.Count > 0)
		{
			kTween.RemoveRange(0,kTween.Count);
		}
	}
	
	/// <summary>
	/// Out-of-range indices are ignored.
	/// </summary>
	public void RemoveTween(int index)
	{
		if(index >= 0  && index < kTween.Count)
		{	
			kTween[index] = null;
			kTween.RemoveAt(index);
		}
	}
	
	public void OnUpdate()
	{
		// Only the head advances in this mode; entries after index 0 are not updated.
		if(kIsPushPopLoopOrder)
		{
			if(kTween.Count > 0)
			{
				KTween ktween = (KTween)kTween[0];
				if(ktween != null)
				{
					ktween.OnLoop();
					
					if(ktween.kIsTweenEnd)
					{
						// On finish the manager's OnTweenEnd fires before the tween's OnExit,
						// which clears the tween's own callback in the shown subclasses.
						if(kManagerEvent != null)
						{				
							kManagerEvent.OnTweenEnd(ktween.GetObject());
						}
						
						ktween.OnExit();
						RemoveTween(0);
					}
				}
			}			
		}
		else
		{
			// Walks backwards so that RemoveTween(i) shifts only entries already visited. With
			// [A,B,C], if B ends at i=1, C moves into slot 1, and A still sits at 0 for the next
			// step.
			for(int i = kTween.Count - 1; i >= 0; i--)
			{
				KTween ktween = (KTween)kTween[i];
				// Null entries are skipped and stay in the list.
				if(ktween != null)
				{
					ktween.OnLoop();
					
					if(ktween.kIsTweenEnd)
					{
						if(kManagerEvent != null)
						{			
							kManagerEvent.OnTweenEnd(ktween.GetObject());
						}
						
						ktween.OnExit();
						RemoveTween(i);
					}
				}
			}
		}
	}
}

/// <summary>
/// Fades a MeshRenderer's material alpha from 0 to 1 over the duration, timed with unscaled real
/// time.
/// </summary>
public class KFadeIn : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private float kFadeTime = 0.5f;
	private Color kColor;
	private float kFadeValue = 0f;
    private Renderer kRenderer;
    private float kStartTime;

	public KFadeIn(GameObject obj,float time)
	{
		kEventCallback = null;
		kFadeValue = 0;
		kObject = obj;
		
		if(kObject != null)
		{
			// Only a MeshRenderer is looked up; without one the tween still runs its timer and
			// callbacks but changes no color.
			kRenderer = kObject.gameObject.GetComponent<MeshRenderer>();
			if(kRenderer != null)
			{
				kRenderer.enabled = true;
				kColor = kRenderer.material.color;
				kColor.a = kFadeValue;
				kRenderer.material.color = kColor;
			}
		}
		// This is the alpha rate per second: a time of 2 gives 0.5, so alpha reaches 1 after 2
		// seconds. A time of 0 gives an infinite float rate, not an exception.
		kFadeTime = 1.0f / time;
		kTimeDuration = time;
		kTime = 0;
	}
	
	public KFadeIn (GameObject obj,float time, KTweenEvents events)
	{
		kEventCallback = null;
		kFadeValue = 0;
		kObject = obj;
		
		if(kObject != null)
		{
			kRenderer = kObject.gameObject.GetComponent<MeshRenderer>();
			if(kRenderer != null)
			{
				kRenderer.enabled = true;
				kColor = kRenderer.material.color;
				kColor.a = kFadeValue;
				kRenderer.material.color = kColor;
			}
		}
		kFadeTime = 1.0f / time;
		kTimeDuration = time;
		kTime = 0;
		kEventCallback = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd = false;
		kTime = 0;
        // Marks the start of the first real-time interval measured by OnLoop.
        kStartTime = Time.realtimeSinceStartup;

        if (kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
			
			if(kObject)
			{
				kEventCallback.OnTweenStart(kObject);			
			}
		}	
	}
	
    public override void OnLoop()
    {
        // dt is the real time since OnEnter or the previous OnLoop, because kStartTime is reset at
        // the end of every call. With a 2-second fade and a 0.1-second gap, alpha rises by 0.05.
        float dt = Time.realtimeSinceStartup - kStartTime;
       kTime += dt;

        if (kRenderer != null)
        {
            kFadeValue += (kFadeTime*dt);
            kColor.a = kFadeValue;
            kRenderer.material.color = kColor;
        }

        // Once accumulated time passes the duration, alpha is set to exactly 1, so the final value
        // does not depend on the summed steps.
        if (kTime > kTimeDuration)
        {
            kColor.a = 1.0f;

            if (kRenderer != null)
            {
                kRenderer.material.color = kColor;
            }
            kIsTweenEnd = true;
        }

        if (kEventCallback != null)
        {
            kEventCallback.OnTween();
        }

        kStartTime = Time.realtimeSinceStartup;
    }

	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
			if(kObject)
			{
				kEventCallback.OnTweenEnd(kObject);			
			}
		}
		// Cleared so that a later OnExit raises no second end event.
		kEventCallback = null;
	}
}

/// <summary>
/// Fades a MeshRenderer's alpha from 1 toward 0, then hides the renderer on exit.
/// </summary>
public class KFadeOut : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private float kFadeTime = 0.5f;
	private Color kColor;
	private float kFadeValue = 1.0f;
    private Renderer kRenderer;
	
	public KFadeOut(GameObject obj,float time)
	{
		kEventCallback = null;
		kFadeValue = 1.0f;
		kObject = obj;
		
		if(kObject != null)
		{
            kRenderer = kObject.gameObject.GetComponent<MeshRenderer>();

            if (kRenderer != null)
            {
                kRenderer.enabled = true;
                kColor = kRenderer.material.color;
                kColor.a = kFadeValue;
                kRenderer.material.color = kColor;
            }
		}
		// This constructor leaves kFadeTime at 0.5; OnEnter recomputes it from the duration, and
		// AddTween calls OnEnter before any OnLoop.
		kTimeDuration = time;
		kTime = 0;
	}
	
	public KFadeOut (GameObject obj,float time, KTweenEvents events)
	{
		kEventCallback = null;
		kFadeValue = 1.0f;
		kObject = obj;
		
		if(kObject != null)
		{
            kRenderer = kObject.gameObject.GetComponent<MeshRenderer>();

            if (kRenderer != null)
            {
                kRenderer.enabled = true;
                kColor = kRenderer.material.color;
                kColor.a = kFadeValue;
                kRenderer.material.color = kColor;
            }
		}
		kFadeTime = 1.0f / time;
		kTimeDuration = time;
		kTime = 0;
		kEventCallback = events;
	}

	public override void OnEnter()
	{
		kIsTweenEnd = false;
		kTime = 0;
		// Recomputed here so that both constructors end with 1 / duration; 4 seconds gives 0.25
		// alpha per second.
		kFadeTime = 1.0f / kTimeDuration;
        
        if (kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
			
			if(kObject)
			{
				kEventCallback.OnTweenStart(kObject);			
			}
		}	
	}

	public override void OnLoop()	
	{
		// Elapsed time sums smoothDeltaTime while alpha steps by deltaTime; both follow
		// Time.timeScale, unlike the real-time clock of KFadeIn.
		kTime += Time.smoothDeltaTime;
		
		if(kRenderer != null && kRenderer.material != null)
		{
			kFadeValue -= (kFadeTime * Time.deltaTime);
			kColor.a = kFadeValue;
			kRenderer.material.color = kColor;
		}
	
		// At the end alpha is set to exactly 0, whatever value the running subtraction reached.
		if(kTime >= kTimeDuration)
		{
			kColor.a = 0.0f;

            if (kRenderer != null && kRenderer.material != null)
            {
                kRenderer.material.color = kColor;
            }

            kIsTweenEnd = true;
		}

		if(kEventCallback != null)
		{
			kEventCallback.OnTween();
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
			if(kObject != null)
			{
				kEventCallback.OnTweenEnd(kObject);			
			}
		}

        // Disabling the renderer leaves the object hidden after the fade; either constructor
        // enables it again for the next fade.
        if (kRenderer != null)
        {
            kRenderer.enabled = false;
        }

        kEventCallback = null;
	}
}

/// <summary>
/// Moves an object along three curves keyed at time 0 with the start coordinate and at the duration
/// with the end coordinate.
/// </summary>
public class KMoveTo : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
 
	private AnimationCurve kCurveX = new AnimationCurve();
	private AnimationCurve kCurveY = new AnimationCurve();
	private AnimationCurve kCurveZ = new AnimationCurve();
	
	public KMoveTo(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		// Each axis has its own curve, so OnLoop can evaluate x, y and z at the same elapsed time;
		// evaluating at 0 gives the start and at time gives the end.
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback = null;
	}
	
	public KMoveTo(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
		// All three axes are overwritten from the curves, and the result goes to the world
		// position, not the local one.
		Vector3 pos = kObject.transform.localPosition;
		
		pos.x = kCurveX.Evaluate(kTime);
		pos.y = kCurveY.Evaluate(kTime);
		pos.z = kCurveZ.Evaluate(kTime);
		
		kObject.transform.position = pos;
		
		// A duration of 0 or less ends the tween after its first step.
		if(kTime > kTimeDuration || kTimeDuration <= 0)
		{
			kIsTweenEnd = true;
		}

		if(kEventCallback != null)
		{
			kEventCallback.OnTween();
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Like KMoveTo, but animates only local x and y and keeps the object's current local z.
/// </summary>
public class KMoveToXY : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	private AnimationCurve kCurveX = new AnimationCurve();
	private AnimationCurve kCurveY = new AnimationCurve();
	
	public KMoveToXY(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kEventCallback = null;
	}
	
	public KMoveToXY(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
		// If the object is gone, the timer jumps to the end and the tween finishes on this call
		// without touching a transform.
		if(kObject != null)
		{
			Vector3 pos = kObject.transform.localPosition;
		
			pos.x = kCurveX.Evaluate(kTime);
			pos.y = kCurveY.Evaluate(kTime);
		
			kObject.transform.localPosition = pos;
		}
		else
		{
			kTime = kTimeDuration;
			kIsTweenEnd = true;
		}
		
		if(kTime > kTimeDuration)
		{
			kIsTweenEnd = true;
		}

		if(kEventCallback != null)
		{
			kEventCallback.OnTween();
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Animates local x and z from the curves and keeps the current local y.
/// </summary>
public class KMoveToXZ : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	private AnimationCurve kCurveX = new AnimationCurve();
	private AnimationCurve kCurveZ = new AnimationCurve();
	public bool		isLocalTransform;
	
	public KMoveToXZ(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback = null;
	}
	
	public KMoveToXZ(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveX.AddKey(new Keyframe(0,start.x));
		kCurveX.AddKey(new Keyframe(time,end.x));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
			 Vector3 pos = kObject.transform.localPosition;
			
			pos.x = kCurveX.Evaluate(kTime);
			pos.z = kCurveZ.Evaluate(kTime);

		kObject.transform.localPosition = pos;
		
		// A duration of 0 or less ends the tween after its first step.
		if(kTime > kTimeDuration || kTimeDuration <= 0)
		{
			kIsTweenEnd = true;
		}

		if(kEventCallback != null)
		{
			kEventCallback.OnTween();
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Animates local y and z from the curves and keeps the current local x.
/// </summary>
public class KMoveToYZ : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	
	private AnimationCurve kCurveY = new AnimationCurve();
	private AnimationCurve kCurveZ = new AnimationCurve();
	public bool isLocalTransform;
	
	public KMoveToYZ(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback = null;
	}
	
	public KMoveToYZ(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kCurveY.AddKey(new Keyframe(0,start.y));
		kCurveY.AddKey(new Keyframe(time,end.y));
		
		kCurveZ.AddKey(new Keyframe(0,start.z));
		kCurveZ.AddKey(new Keyframe(time,end.z));
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
			Vector3 pos = kObject.transform.localPosition;
			
			pos.y = kCurveY.Evaluate(kTime);
			pos.z = kCurveZ.Evaluate(kTime);
			
			kObject.transform.localPosition = pos;

		
		if(kTime > kTimeDuration || kTimeDuration <= 0)
		{
			kIsTweenEnd = true;
		}

		if(kEventCallback != null)
		{
			kEventCallback.OnTween();
		}
	}
	
	public override void OnExit()
	{
		
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Waits the duration without moving, then sets local x and y to the end position in one step and
/// finishes.
/// </summary>
public class KSnapToXY : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	
	public KSnapToXY(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback = null;
	}
	
	public KSnapToXY(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
		// OnTween is raised only on waiting frames, not on the frame that snaps; a duration of 0
		// or less snaps on the first call.
		if(kTime >= kTimeDuration)
		{
			Vector3 pos = kObject.transform.localPosition;
		
			pos.x = kEndPosition.x;
			pos.y = kEndPosition.y;
		
			kObject.transform.localPosition = pos;
			kIsTweenEnd = true;
		}
		else
		{
			if(kEventCallback != null)
			{
				kEventCallback.OnTween();
			}
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Same delayed snap as KSnapToXY, applied to local x and z, with y kept.
/// </summary>
public class KSnapToXZ : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	
	public KSnapToXZ(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback = null;
	}
	
	public KSnapToXZ(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;

		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
		if(kTime >= kTimeDuration)
		{
			Vector3 pos = kObject.transform.localPosition;
		
			pos.x = kEndPosition.x;
			pos.z = kEndPosition.z;

			kObject.transform.localPosition = pos;
			kIsTweenEnd = true;
		}
		else
		{
			if(kEventCallback != null)
			{
				kEventCallback.OnTween();
			}
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}

/// <summary>
/// Same delayed snap, applied to local y and z, with x kept.
/// </summary>
public class KSnapToYZ : KTween
{
	private GameObject kObject;
	private float kTimeDuration;
	private float kTime = 0;
	private Vector3 kStartPosition = Vector3.zero;
	private Vector3 kEndPosition = Vector3.zero;
	
	public KSnapToYZ(GameObject obj,Vector3 start,Vector3 end,float time)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback = null;
	}
	
	public KSnapToYZ(GameObject obj,Vector3 start,Vector3 end,float time,KTweenEvents events)
	{
		kObject		 = obj;
		kStartPosition	 = start;
		kEndPosition		 = end;
		kTimeDuration		 = time;
		kTime			 = 0;
		
		kEventCallback	 = events;
	}
	
	public override void OnEnter()
	{
		kIsTweenEnd 	= false;
		kTime 		= 0;
		
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenStart();
		}
	}
	
	public override void OnLoop()
	{
		kTime += Time.smoothDeltaTime;
		
		if(kTime >= kTimeDuration)
		{
			Vector3 pos = kObject.transform.localPosition;
		
			pos.y = kEndPosition.y;
			pos.z = kEndPosition.z;
		
			kObject.transform.localPosition = pos;
			kIsTweenEnd = true;
		}
		else
		{
			if(kEventCallback != null)
			{
				kEventCallback.OnTween();
			}
		}
	}
	
	public override void OnExit()
	{
		if(kEventCallback != null)
		{
			kEventCallback.OnTweenEnd();
		}
		
		kEventCallback = null;
	}
}
