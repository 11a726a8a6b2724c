/*
 * Shows and hides a loading indicator by activating its object and playing the Animator's
 * preloader state. Awake records the start position and finds the camera tagged GUICAMERA. When
 * kIsCameraAlign is set and the alignment is centre, Show moves the indicator to that camera's x
 * and y at depth kDepthOf, and Hide returns it to the start position. Setting kDisableOnStart
 * hides it in Start.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class KGUIPreLoader : MonoBehaviour
{
	public KGUIAlign kAlign = KGUIAlign.KGUI_CENTER;
	
	//this is a disable preloader so that every GUI will not disable the preloader
	public bool kDisableOnStart;
	
	public bool kIsCameraAlign;
	
	public float kDepthOf;
	
	protected bool kIsShown;
	
	protected Animator kAnimator;
	
	protected Camera kGUICamera;
	
	protected Vector3 kStartPosition = Vector3.zero;
	
	private void Awake()
	{
		kAnimator = GetComponent<Animator>();
		
		// Starts true because the object is active while Awake runs.
		kIsShown = true;
		
		GameObject guiCamera = GameObject.FindGameObjectWithTag("GUICAMERA");
		//align to GUI Camera
		if (guiCamera != null)
		{
			kGUICamera = guiCamera.GetComponent<Camera>();
		}
		
		kStartPosition = transform.position;
	}
	
	private void Start()
	{
		if (kDisableOnStart)
		{
			Hide();
		}
	}
	
	public virtual void Show()
	{
		gameObject.SetActive(true);
		
		if (kAnimator != null)
		{
			kAnimator.Play("preloader");
		}
			
		kIsShown = true;
		
		if (kIsCameraAlign && kGUICamera != null && kAlign == KGUIAlign.KGUI_CENTER)
		{
			Vector3 align = kGUICamera.transform.position;
			align.z = kDepthOf;
			transform.position = align;
		}
	}
	
	public virtual void Show(float afterTime)
	{
		// The object is activated at once because a coroutine cannot start on an inactive object;
		// the animation and alignment wait until the delay ends.
		gameObject.SetActive(true);
		StartCoroutine(ShowAfterTime(afterTime));
	}
	
	protected virtual IEnumerator ShowAfterTime(float time)
	{
		yield return new WaitForSeconds(time);
		
		Show();
		
		yield return null;
	}
	
	public virtual void Hide()
	{			
		gameObject.SetActive(false);
		
		kIsShown = false;
		
		if (kIsCameraAlign)
		{
			transform.position = kStartPosition;
		}
	}
	
	public bool IsShown()
	{
		return kIsShown;
	}
}
