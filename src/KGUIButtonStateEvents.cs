/*
 * Abstract base whose OnStateChanged hook does nothing until a subclass overrides it.
 */
using UnityEngine;

public abstract class KGUIButtonStateEvents : MonoBehaviour
{
    protected KGUIButtonStateEvents()
    {
    }
	
	public virtual void OnStateChanged(KGUIState state) {}
}
