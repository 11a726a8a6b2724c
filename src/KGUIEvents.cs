/*
 * Abstract base of GUI callback hooks, each a virtual method with an empty body, so a subclass
 * overrides only the events it handles. The hooks cover buttons, toggles, sliders with x and y,
 * keys, game controller presses, holds and releases, dialog show and hide, and focus.
 * GetGUIManager returns null unless overridden.
 */
using UnityEngine;

public abstract class KGUIEvents : MonoBehaviour
{
    protected KGUIEvents()
    {
    }
	
	public virtual void OnGuiElementPressed(int elementid) {}
	
	public virtual void OnButtonPressed(int buttonid) {}
	
	public virtual void OnButtonReleased(int buttonid) {}
	
	public virtual void OnButtonOver(int buttonid) {}
	
	public virtual void OnDisableButtonPressed(int buttonid) {}
	
	public virtual void OnDisableButtonReleased(int buttonid) {}

	public virtual void OnToggle(int buttonid, bool state) {}
	
	/// <summary>
	/// These overloads add the controller id; they are separate hooks and do not call the
	/// one-argument versions.
	/// </summary>
	public virtual void OnButtonPressed(int buttonid, int controllerid) {}
	
	public virtual void OnButtonReleased(int buttonid, int controllerid) {}
	
	public virtual void OnSliderPressed(int elementid, float x, float y) {}
	
	public virtual void OnSliderChange(int elementid, float x, float y) {}
	
	public virtual void OnSliderReleased(int elementid, float x, float y) {}
	
	public virtual void OnKeyPressed(int keycode) {}
	
	public virtual void OnKeyHold(int keycode) {}
	
	public virtual void OnKeyReleased(int keycode) {}
	
	public virtual void OnGameControllerPressed(int button, int controllerid) {} // called once each push

	public virtual void OnGameControllerHold(int button, int controllerid) {} // called continosly when held
	
    public virtual void OnGameControllerReleased(int button, int controllerid) {}
    
    public virtual void OnDialogShow() {}
    
    public virtual void OnDialogHide() {}

	public virtual void OnTweenFocus(bool state) {}

	public virtual KGUIManager GetGUIManager(){ return null; }

	public virtual void Disable() {}
    
    public virtual void Enable() {}
    
    public virtual void OnFocus(bool state) {}
};
