/*
 * Plain component whose KStart and KUpdate are empty virtual hooks.
 */
using UnityEngine;

public class KICutSceneMovieTrackClipTransition : MonoBehaviour
{

	public virtual void KStart()
	{
	}

	public virtual void KUpdate(float time)
	{	
	}

}
