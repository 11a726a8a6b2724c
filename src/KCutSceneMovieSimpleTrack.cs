/*
 * Plays a track's items in array order, one at a time, next to an optional audio item on the same
 * GameObject. KSetup prepares everything and hides the items, KStart shows the first, and each
 * KUpdate passes the base's frame clock on. When an item raises its end event, OnMovieItemEnd
 * hides it and starts the next one from inside that item's KUpdate.
 */
using UnityEngine;

public class KCutSceneMovieSimpleTrack: KICutSceneMovieTrack
{
	KCutSceneMovieAudio	kTrackAudioClip;

	public override void KSetup()
	{
		base.KSetup();

		//	simple version only supports one audio track
		kTrackAudioClip = GetComponent<KCutSceneMovieAudio>();

		if(kTrackAudioClip != null)
		{
			kTrackAudioClip.gameObject.SetActive(true);
			kTrackAudioClip.kOnMovieItemEnd += OnTrackAudioEnd;
			kTrackAudioClip.KSetup();
		}

		foreach(KICutSceneMovieItem cCutSceneMovieItem in kCutSceneMovieItems)
		{
			cCutSceneMovieItem.KSetup();
			// Length in seconds from frame positions: start 50 and end 100 at 25 fps give 2.
			cCutSceneMovieItem.kClipLength = (cCutSceneMovieItem.kEndTime - cCutSceneMovieItem.kStartTime)/kFrameRate;

			// Hidden until its turn so that only the playing item is visible.
			cCutSceneMovieItem.gameObject.SetActive(false);

		}
	}

	public override void KStart()
	{
		base.KStart();

		if(kTrackAudioClip != null)
		{
			kTrackAudioClip.KStart();
		}

		kCurrentPlayingItem = GetFirstItem();
		if(kCurrentPlayingItem != null)
		{

			kCurrentMovieItemIndex = 0;
			kCurrentPlayingItem.gameObject.transform.localPosition = kCurrentPlayingItem.kPositionOffset;
			kCurrentPlayingItem.gameObject.SetActive(true);

			kCurrentPlayingItem.kOnMovieItemStart += OnMovieItemStart;
			kCurrentPlayingItem.kOnMovieItemEnd += OnMovieItemEnd;
			kCurrentPlayingItem.KStart();

		}
	}

	/// <summary>
	/// The base advances kTrackTime first, so items compare their end frame against this frame's
	/// value.
	/// </summary>
	public override void KUpdate(float time)
	{

		base.KUpdate(time);

		if(kCurrentPlayingItem != null)
		{
			kCurrentPlayingItem.KUpdate(kTrackTime);
		}

		if(kTrackAudioClip != null)
		{
			kTrackAudioClip.KUpdate(kTrackTime);
						
		}

	}

	public override void KEnd()
	{
		base.KEnd();

		if(kTrackAudioClip != null)
		{
			kTrackAudioClip.KEnd();
			kTrackAudioClip = null;
		}

		foreach(KICutSceneMovieItem cCutSceneMovieItem in kCutSceneMovieItems)
		{
			cCutSceneMovieItem.KEnd();
		}

	}
	public void OnTrackAudioStart(KICutSceneMovieItem audioitem)
	{

	}

	/// <summary>
	/// Ends the audio once and clears the reference so KUpdate and KEnd skip it afterwards.
	/// </summary>
	public void OnTrackAudioEnd(KICutSceneMovieItem audioitem)
	{
		if(kTrackAudioClip != null)
		{
			kTrackAudioClip.KEnd();
			kTrackAudioClip = null;
		}
	}

	public override void OnMovieItemStart(KICutSceneMovieItem item)
	{
		base.OnMovieItemStart(item);
	}

	public override void OnMovieItemEnd(KICutSceneMovieItem item)
	{
		// The index moves first. Past the last item GetItem returns null, so the old item is only
		// hidden and no item receives further updates.
		kCurrentMovieItemIndex += 1;

		KICutSceneMovieItem cCurrentPlayingItem = kCurrentPlayingItem;
		kCurrentPlayingItem = null;

		kCurrentPlayingItem = GetItem(kCurrentMovieItemIndex);
		

		if(kCurrentPlayingItem != null)
		{
			if(cCurrentPlayingItem != null)
			{
				cCurrentPlayingItem.gameObject.SetActive(false);
			}

			kCurrentPlayingItem.gameObject.transform.localPosition = kCurrentPlayingItem.kPositionOffset;
			kCurrentPlayingItem.gameObject.SetActive(true);

			kCurrentPlayingItem.kOnMovieItemStart += OnMovieItemStart;
			kCurrentPlayingItem.kOnMovieItemEnd += OnMovieItemEnd;
			kCurrentPlayingItem.KStart();
		}
		else
		{
			if(cCurrentPlayingItem != null)
			{
				cCurrentPlayingItem.gameObject.SetActive(false);
			}
		}

		// Called after the index moves so the base's track-end check sees the new value: when the
		// third of three items ends, the index becomes 3.
		base.OnMovieItemEnd(item);

	}


	private KICutSceneMovieItem GetFirstItem()
	{
		if(kCutSceneMovieItems.Length > 0)
			return kCutSceneMovieItems[0];

		return null;
	}
	private KICutSceneMovieItem GetLastItem()
	{
		if(kCutSceneMovieItems.Length > 0)
			return kCutSceneMovieItems[kCutSceneMovieItems.Length-1];

		return null;
	}

	private KICutSceneMovieItem GetItem(int index)
	{
		int cTotalItems = kCutSceneMovieItems.Length;

		if((cTotalItems > 0) && (index < cTotalItems))
			return kCutSceneMovieItems[index];

		return null;
	}
}
