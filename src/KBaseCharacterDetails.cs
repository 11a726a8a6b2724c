/*
 * Base for per-character detail modules: OnInit keeps the controller and the input it returns, and
 * IsController is true only when both are non-null.
 */
using UnityEngine;

public abstract class KBaseCharacterDetails
{
	protected KBaseCharacterController kController;
	protected KBaseCharacterControllerInput kInput;

    public virtual bool IsController
    {
         get
        {
            if(kController != null && kInput != null)
            {
                return true;
            }
            return false;
        }
        
    }

	public virtual void 	OnInit(KBaseCharacterController controller)
	{
		kController = controller;
		kInput = controller.GetInput();
	}

	public virtual void OnUpdate()
	{
	}
}
