/*
 * Relays Unity's camera pre-render and post-render callbacks to the assigned KGUIManager; does
 * nothing when unassigned.
 */
using UnityEngine;

public class KGUICameraEvents : MonoBehaviour {
		
	public KGUIManager kGUIManager;
	
	protected void OnPreRender() {
		if (kGUIManager != null) kGUIManager.OnCameraStartRender();
	}
	
	protected void OnPostRender() {
		if (kGUIManager != null) kGUIManager.OnCameraFinishedRender();
	}
}
