/*
 * Base class for components that react to an element's press, release and focus. Every hook is
 * empty, so subclasses override only the ones they need.
 */
using UnityEngine;

public abstract class KGUIElementEvent : MonoBehaviour
{
	public virtual void Awake()
	{
	}
	
	public virtual void Start()
	{
	}
	
	public virtual void OnElementPressed()
	{
	}
	
	public virtual void OnElementReleased()
	{
	}
	
	public virtual void OnElementFocus(bool state)
	{
		
	}
	
	public virtual void OnElementManagerFocus(bool state)
	{
	}
}
