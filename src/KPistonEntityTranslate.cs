/*
 * Button-driven mover for a piston: OnEntityEnable calls Play when idle and records the button
 * state, and GoToStop lerps between the current point and its previous one after an optional wait.
 * OnReachEnd stops all coroutines when the button is released. Each OnReachEnd also passes the
 * last path point's position to the assigned KPistonEntity so it can spawn its particles.
 */
using UnityEngine;
using System.Collections;

public class KPistonEntityTranslate : KAdvancedTranslateGameObject
{
	bool kStateOfButton;
	
	public KPistonEntity kPistonEntity = null;
	
	public KPistonEntityTranslate()
	{
	}
	
	protected override void Start()
	{
		GoToEnd();
	}
	
	protected override void GoToAndStopOnEndPoint()
	{
		kIsPlaying = true;
		StartCoroutine(GoToStop(kTranslateObject.kPrev.kTransform.position,kTranslateObject.kTransform.position,kTranslateObject.kDuration,kTranslateObject.kWaitTime));
	}
	
	protected override void GoToAndStopOnStartPoint()
	{
		kIsPlaying = true;
		StartCoroutine(GoToStop(kTranslateObject.kTransform.position,kTranslateObject.kPrev.kTransform.position,kTranslateObject.kDuration,kTranslateObject.kWaitTime));
	}
	
	public override void OnReachStart()
	{
	}
	
	public override void OnReachEnd()
	{
		// Both conditions are needed: while the button is held, movement keeps running, and when
		// nothing is playing there is nothing to stop.
		if(!kStateOfButton && kIsPlaying)
		{
			kStopCorotines = true;
			kIsPlaying = false;
			
			StopAllCoroutines();
		}
		
		if(kPistonEntity!=null)
		{
			kPistonEntity.OnReachEnd(kTranslateObjectList[kTranslateObjectList.Length-1].kTransform.position);
		}
	}
	
	public override void OnReachPoint(KTraslateGameObjectInfo transobject)
	{
	}
	
	protected IEnumerator GoToStop(Vector3 start,Vector3 end,float timeToMove, float waittime)
	{
		if(waittime != 0)
		{
			yield return new WaitForSeconds(waittime);
		}
		
		float t = 0.0f;
		while(t < 1.0f)
		{
			t += Time.deltaTime/timeToMove;
			kTransform.position = Vector3.Lerp(start, end, t);
			yield return null;
		}
		
		OnGoToStopComplete();
	}
	
	public void OnEntityEnable(bool state)
	{
		if(state && !kIsPlaying)
		{
			Play();
		}
		
		kStateOfButton = state;
	}
	
	protected virtual void OnGoToStopComplete()
	{
		kIsPlaying = false;
	}
}
