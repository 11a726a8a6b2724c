/*
 * Forwards animation commands to the first Animator found on this object or its children during
 * Awake; every call does nothing when no Animator was found.
 */
using UnityEngine;

public class KGUIFrameAnimation : MonoBehaviour
{
	protected Animator kAnimator;
	
	/// <summary>
	/// Animator.CrossFade reads this as a fraction of the state's length, not as seconds.
	/// </summary>
	protected float kCrossFadeTransitiontime = 0.5f;
	
	private void Awake()
	{
		kAnimator = GetComponentInChildren<Animator>();
	}
	
	public virtual void SetState(string state, int value)
	{
		if (kAnimator != null)
		{
			kAnimator.SetInteger(state, value);
		}
	}
	
	public virtual void Play(string name)
	{
		if (kAnimator != null)
		{
			kAnimator.Play(name, -1, 0f);
		}
	}
	
	public virtual void CrossFade(string name)
	{
		if (kAnimator != null)
		{
			kAnimator.CrossFade(name, kCrossFadeTransitiontime);
		}
	}
	
	public virtual void CrossFadeWithRest(string name)
	{
		if (kAnimator != null)
		{
			// Layer -1 and normalized time 0 make the target state start from its beginning.
			kAnimator.CrossFade(name, kCrossFadeTransitiontime, -1, 0f);
		}
	}
}
