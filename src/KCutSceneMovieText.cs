/*
 * Cut-scene item that also drives the effects on itself and its children, passing them elapsed
 * seconds.
 */
using UnityEngine;

public class KCutSceneMovieText : KICutSceneMovieItem
{
	[HideInInspector]
	public KICutSceneMovieItemEffect[] kMovieEffectsInChildern;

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
			cCutSceneMovieItemEffect.KUpdate(kItemTime);
		}

	}

	/// <summary>
	/// Overrides KEnd without calling the base, which is empty, so ending does nothing.
	/// </summary>
	public override void KEnd()
	{

	}
}
