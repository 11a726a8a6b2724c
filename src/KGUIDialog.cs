using UnityEngine;

/// <summary>
/// Dialog or toast screen that, while shown, takes input focus from its parent manager and gives it
/// back when hidden.
/// </summary>
public class KGUIDialog : KGUIManager {

	/// <summary>
	/// Parent manager associated with this dialog
	/// </summary>
	protected KGUIManager kParentGUIManager;
	
	protected Vector3 kPostionInWorldSpaceOnStart = Vector3.zero;

	private bool IsInternalShown = false;
	
	public bool IsShown {
		get {
			return IsInternalShown;
		}
	}
	
	public override void Awake ()
	{	
		base.Awake();
		// The starting position is stored so hiding can move the dialog back there. That spot is
		// assumed to be off screen.
		kPostionInWorldSpaceOnStart = transform.position;
	}	
	
	public override void Update ()
	{
		base.Update ();
	}

	protected virtual void OnEnable() {
		base.OnEnable();
	}
	
	/// <summary>
	/// Show this dialog
	/// </summary>
	public virtual void ShowDialog() {
		// The parent loses focus first so only this dialog gets controller events while it is
		// open.
		if (kParentGUIManager != null) {
			kParentGUIManager.kIsFocus = false;
		}
		IsInternalShown = true;
		transform.position = Vector3.zero;
		kIsFocus = true;
		if (kGuiEvent != null) {
			kGuiEvent.OnDialogShow();
		}
	}

	/// <summary>
	/// Show this dialog as a toast at the given world position
	/// </summary>
	public virtual void ShowToast(Vector3 position) {
		IsInternalShown = true;
		transform.position = position;
		kIsFocus = true;
		if (kGuiEvent != null) {
			kGuiEvent.OnDialogShow();
		}
	}

	/// <summary>
	/// Hide the toast.
	/// </summary>
	public virtual void HideToast() {
		IsInternalShown = false;
		transform.position = kPostionInWorldSpaceOnStart;
		kIsFocus = false;
		if (kGuiEvent != null) {
			kGuiEvent.OnDialogHide();
		}
	}
	
	/// <summary>
	/// Show the dialog at the given world position
	/// </summary>
	/// <param name="position">Position in world space</param>
	public virtual void ShowDialog(Vector3 position) {
		if (kParentGUIManager != null) {
			kParentGUIManager.kIsFocus = false;
		}
		IsInternalShown = true;
		transform.position = position;
		kIsFocus = true;
		if (kGuiEvent != null) {
			kGuiEvent.OnDialogShow();
		}
	}
	
	/// <summary>
	/// Hide this dialog
	/// </summary>
	public virtual void HideDialog() {
		// Focus goes back to the parent on hide. Calling HideDialog on a toast still sets the
		// parent focused.
		if (kParentGUIManager != null) {
			kParentGUIManager.kIsFocus = true;
		}
		IsInternalShown = false;
		transform.position = kPostionInWorldSpaceOnStart;
		kIsFocus = false;
		if (kGuiEvent != null) {
			kGuiEvent.OnDialogHide();
		}
	}
	
	/// <summary> 
	/// Set the parent of this dialog
	/// </summary>
	/// <param name="parent">gui manager of the parent</param>
	public virtual void SetParent(KGUIManager parent) {
		kParentGUIManager = parent;
	}
	
	/// <summary>
	/// Return the parent of this dialog
	/// </summary>
	/// <returns></returns>
	public virtual KGUIManager GetParent() {
		return kParentGUIManager;
	}
}
