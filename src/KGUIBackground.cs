/*
 * Fans animation commands out to every KGUIFrameAnimation under this object.
 */
using UnityEngine;

public class KGUIBackground : MonoBehaviour
{
	protected KGUIFrameAnimation[] kFrameAnimation;
	
	private void Start()
	{
		// The children are cached once here, so animations added later are not reached, and calls
		// made before Start find the array unset.
		kFrameAnimation = GetComponentsInChildren<KGUIFrameAnimation>();
	}

	public virtual void SetState(string state, int value)
	{
		for (int i = 0; i < kFrameAnimation.Length; i ++)
		{
			if (kFrameAnimation[i] != null)
			{
				kFrameAnimation[i].SetState(state, value);
			}
		}
	}
	
	public virtual void Play(string name)
	{
		for (int i = 0; i < kFrameAnimation.Length; i ++)
		{
			if (kFrameAnimation[i] != null)
			{
				kFrameAnimation[i].Play(name);
			}
		}
	}
	
	public virtual void CrossFade(string name)
	{
		for (int i = 0; i < kFrameAnimation.Length; i ++)
		{
			if (kFrameAnimation[i] != null)
			{
				kFrameAnimation[i].CrossFade(name);
			}
		}
	}
}
