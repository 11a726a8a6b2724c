/*
 * Base track that keeps a frame clock and a list of items, and relays item and track events to
 * listeners. Subclasses choose which item plays. They must advance kCurrentMovieItemIndex before
 * calling OnMovieItemEnd so that the track-end check sees the new index.
 */
using UnityEngine;

public abstract class KICutSceneMovieTrack : MonoBehaviour
{
	public int	kLayer;
	
	[HideInInspector]
	public bool	kIsPlaying;
	[HideInInspector]
	public bool	kIsEnabled;

	public float kIn; 
	public float kOut; 

	[HideInInspector]
	public float kTrackTime;

	protected int kTrackId = -1;

	public float	kFrameRate 						= 25f;

	public KICutSceneMovieItem[]	kCutSceneMovieItems;

	protected KICutSceneMovieItem	kCurrentPlayingItem;
	protected int					kCurrentMovieItemIndex;
	protected int					kTotalMovieItems;

	public event KCutSceneMovieOnTrackStart kTrackStart;

	public event KCutSceneMovieOnTrackEnd kTrackEnd;

	public event KCutSceneMovieOnItemStart kTrackMovieItemStart;

	public event KCutSceneMovieOnItemEnd kTrackMovieItemEnd;

	public void SetId(int id)
	{
		kTrackId = id;
	}

	public int GetId()
	{
		return kTrackId;
	}

	public virtual void KSetup()
	{
		kTrackTime = 0;
		// Assumes kCutSceneMovieItems is assigned; the count is cached here and used by the end
		// check.
		kTotalMovieItems = kCutSceneMovieItems.Length;
	}

	public virtual void KStart()
	{
		kIsEnabled	= true;
		kIsPlaying	= true;

		if(kTrackStart != null)
			kTrackStart(this);
	}

	public virtual void KUpdate(float time)
	{
		// Time is in frames, not seconds: at 25 fps a 0.04-second frame adds 1.
		kTrackTime += kFrameRate * Time.smoothDeltaTime;
	}

	public virtual void KEnd()
	{
		kIsEnabled = false;
		kIsPlaying = false;
	}

	public virtual void OnMovieItemStart(KICutSceneMovieItem item)
	{
		if(kTrackMovieItemStart != null)
		{
			kTrackMovieItemStart(item);
		}
	}

	public virtual void OnMovieItemEnd(KICutSceneMovieItem item)
	{
		if(kTrackMovieItemEnd != null)
		{
			kTrackMovieItemEnd(item);
		}

		// Track end fires once the index passes the last item, for example index 3 with three
		// items.
		if(kCurrentMovieItemIndex >= kTotalMovieItems)
		{
			if(kTrackEnd != null)
				kTrackEnd(this);
		}
	}

	protected KICutSceneMovieItem GetFirstItem()
	{
		if(kCutSceneMovieItems.Length > 0)
			return kCutSceneMovieItems[0];

		return null;
	}
	protected KICutSceneMovieItem GetLastItem()
	{
		if(kCutSceneMovieItems.Length > 0)
			return kCutSceneMovieItems[kCutSceneMovieItems.Length-1];

		return null;
	}

	protected KICutSceneMovieItem GetItem(int index)
	{
		int cTotalItems = kCutSceneMovieItems.Length;

		// Indices at or past the count give null rather than an exception.
		if((cTotalItems > 0) && (index < cTotalItems))
			return kCutSceneMovieItems[index];

		return null;
	}

}
