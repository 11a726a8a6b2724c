/*
 * Pooled entity that adds no behaviour beyond its base Awake.
 */
using UnityEngine;

public class KAmmoSpark : KPooledGameEntity 
{
	public override void Awake ()
	{
		base.Awake ();
		
	}
}
