/*
 * Abstract component of empty virtual callbacks for the start and end of a movie, a track or a
 * named item; override only what is needed.
 */
using UnityEngine;

public abstract class KICutSceneMovieEvent : MonoBehaviour
{
	public virtual void OnMovieStart()
	{
	}
	
	public virtual void OnMovieEnd()
	{
	}
	
	public virtual void OnTrackEnter(int index)
	{
	}

	public virtual void OnTrackEnd(int index)
	{
	}
	
	public virtual void OnMovieItemStart(string name)
	{
	}
	
	public virtual void OnMovieItemEnd(string name)
	{
	}
}
