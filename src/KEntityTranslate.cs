/*
 * Moves this object between the current translate point and its previous one with a timed linear
 * coroutine, driven by a button state passed to OnEntityEnable. Enabling calls Play only when
 * nothing is moving. On reaching the end, a released button stops all coroutines and clears
 * kIsPlaying, while a held button lets movement continue. Start calls GoToEnd at once.
 */
using UnityEngine;
using System.Collections;

public class KEntityTranslate : KAdvancedTranslateGameObject
{
	bool kStateOfButton;
	
	public KEntityTranslate()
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
		if(!kStateOfButton && kIsPlaying)
		{
			kStopCorotines = true;
			kIsPlaying = false;
			
			StopAllCoroutines();
		}
	}
	
	public override void OnReachPoint(KTraslateGameObjectInfo transobject)
	{
	}
	
	/// <summary>
	/// The lerp fraction grows by deltaTime/timeToMove, so a 2-second move at 0.5-second frames
	/// takes four steps; t may pass 1 on the last step, which Vector3.Lerp clamps to the end point.
	/// </summary>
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
