/*
 * Shows or hides the tutorial object: at Start according to kShowOnStart, and whenever any
 * collider enters this trigger according to kShowOnEnter. With no tutorial object assigned,
 * nothing happens.
 */
using UnityEngine;

public class KLevelTutorialTrigger : MonoBehaviour {

	public bool kShowOnEnter = false;
	public bool kShowOnStart = false;
	public Transform kTutorialTransform = null;

	protected virtual void Start()
	{
		if(kTutorialTransform != null)
		{
			kTutorialTransform.gameObject.SetActive(kShowOnStart);
		}
	}
	
	protected virtual void OnTriggerEnter(Collider collider)
	{
		if(kTutorialTransform != null)
		{
			if(kShowOnEnter)
			{
				kTutorialTransform.gameObject.SetActive(true);
			}
			else
			{
				kTutorialTransform.gameObject.SetActive(false);
			}
		}
	}
}
