/*
 * Base cut-scene item with its own clock in seconds and effects on its GameObject; KUpdate raises
 * the end event once the passed time, in the caller's units, reaches kEndTime.
 */
using UnityEngine;

/*	KMOVIEITEM Base class.

*/
public class KICutSceneMovieItem : MonoBehaviour
{
	
	/// <summary>
	/// Shared by all items, so ids count up across every KSetup call: the first gets 0, the next 1.
	/// </summary>
	protected static int 	kUniqueItemId = -1;
	
	public string						kName;
	public KEnumCutSceneMovieItemType	kItemType;
	
	public float	kClipLength;
	
	public float	kStartTime;
	public float	kEndTime;
	
	public float	kIn;
	public float	kOut;
	
	public float	kItemTime;
	
	[HideInInspector]
	public KICutSceneMovieItemEffect[] kMovieEffects;
	
	protected int kItemId = -1;
	
	public Vector3	kPositionOffset = Vector3.zero;
	
	public event KCutSceneMovieOnItemStart kOnMovieItemStart;
	
	public event KCutSceneMovieOnItemEnd kOnMovieItemEnd;
	
	public void SetId(int id)
	{
		kItemId = id;
	}
	
	public int GetId()
	{
		return kItemId;
	}
	
	public virtual void KSetup()
	{
		kUniqueItemId++;
		kItemId = kUniqueItemId;
		
		kMovieEffects = GetComponents<KICutSceneMovieItemEffect>();
	}
	
	public virtual void KStart()
	{
		if(kOnMovieItemStart != null)
			kOnMovieItemStart(this);

		kItemTime = 0;
		
		foreach(KICutSceneMovieItemEffect cCutSceneMovieItemEffect in kMovieEffects)
		{
			cCutSceneMovieItemEffect.KStart();
		}
	}

	public virtual void KUpdate(float time)
	{
		kItemTime += Time.smoothDeltaTime;
		
		foreach(KICutSceneMovieItemEffect cCutSceneMovieItemEffect in kMovieEffects)
		{
			cCutSceneMovieItemEffect.KUpdate(kItemTime);
		}

		// The end event fires on every update while time stays at or past kEndTime, so the
		// listener must stop updating the item.
		if(time >= kEndTime)
		{
			if(kOnMovieItemEnd != null)
				kOnMovieItemEnd(this);
		}
	}
	
	public virtual void KEnd()
	{
		
	}
	
}
