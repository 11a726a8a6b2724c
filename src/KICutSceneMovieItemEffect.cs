/*
 * Abstract effect base: KStart caches the transform for subclasses, and KUpdate does nothing until
 * overridden.
 */
using UnityEngine;

/*	KMOVIEITEMEFFECT Base class.

*/
public abstract class KICutSceneMovieItemEffect : MonoBehaviour
{
	public	bool	kIsEnabled = true;

	public float kIn; 
	public float kOut; 

	protected Transform kTransform;

	public virtual void KStart()
	{
		kTransform = transform;
	}

	public virtual void KUpdate(float time)
	{	
	}
}
