/*
 * Abstract component whose one hook, OnElementEnable, receives an on or off state and does nothing
 * unless overridden.
 */
using UnityEngine;

/***************************************************************************
kBaseGameControllerElement provides hooks specific to TalreLorController
***************************************************************************/

public abstract class KBaseGameControllerElement : MonoBehaviour
{	
	public virtual void OnElementEnable(bool state)
	{
		
	}
}
