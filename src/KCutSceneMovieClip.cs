/*
 * Cut-scene item that also drives the effects on itself and its children, feeding them clip
 * progress rather than seconds.
 */
using UnityEngine;

public class KCutSceneMovieClip: KICutSceneMovieItem
{
	[HideInInspector]
	public KICutSceneMovieItemEffect[]	kMovieEffectsInChildern;

	public override void KSetup()
	{
		base.KSetup();

		kMovieEffectsInChildern = GetComponentsInChildren<KICutSceneMovieItemEffect>();
	}

	public override void KStart()
	{
		base.KStart();
		foreach(KICutSceneMovieItemEffect cCutSceneMovieItemEffect in kMovieEffectsInChildern)
		{
			cCutSceneMovieItemEffect.KStart();
		}
	}

	public override void KUpdate(float time)
	{

		base.KUpdate(time);

		foreach(KICutSceneMovieItemEffect cCutSceneMovieItemEffect in kMovieEffectsInChildern)
		{
			// Progress fraction: 1 second into a 2-second clip gives 0.5; the track sets
			// kClipLength during its KSetup.
			cCutSceneMovieItemEffect.KUpdate(kItemTime/kClipLength);

		}

	}

	public override void KEnd()
	{
		base.KEnd();

	}
}
