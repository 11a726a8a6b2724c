/*
 * Routes mouse and touch input on a list row to the child control element under the pointer. Init
 * collects the child KGUIControlElement components and the root KGUIManager, and Start then takes
 * that manager's camera, which every hit test casts its ray from. A press records the element it
 * hits in kGuiElementSelected. The matching release forwards to that same element with a flag
 * telling whether it ended outside, then clears the selection.
 */
using UnityEngine;

public class KGUIListItem : KGUIItem {
	protected KGUIManager kGuiManager = null;
	protected KGUIElement[] kGuiElements;
	protected KGUIElement  kGuiElementSelected = null;
	
	protected Camera kGuiCamera = null;
	
	public KGUIListItem () {
	}
	
	public override void Init() {
		base.Init();
		kGuiElements = GetComponentsInChildren<KGUIControlElement>();
		kGuiManager  = transform.root.gameObject.GetComponent<KGUIManager>();
		
		for (int i=0; i<kGuiElements.Length; ++i) {
			kGuiElements[i].Init();			
		}
	}
	
	public void Start() {
		// kGuiManager is set only in Init, so Init must run before Start or this throws.
		kGuiCamera = kGuiManager.GetGuiCamera();
	}
	
	protected KGUIElement GetGuiElementFromPostion(Vector2 kpPosition) {
		if (kGuiCamera != null) {
			
			Ray ray = kGuiCamera.ScreenPointToRay(kpPosition);
			for (int i=0; i<kGuiElements.Length; ++i) {
				if (kGuiElements[i] != null) {
	                // The first element in child order whose world bounds the ray crosses is
	                // returned, so where bounds overlap the earlier child takes the input.
	                if (kGuiElements[i].GetBoundInWorldSpace().IntersectRay(ray)) {
						return kGuiElements[i];
					}
				}
			}
		}
		
		return null;
	}
	
	public virtual bool IsSelected() {
		if (kGuiElementSelected != null) {
			return true;
		}
		return false;
	}
	
	public virtual void Release() {
		if (kGuiElementSelected != null) {
			kGuiElementSelected.Release();
			kGuiElementSelected = null;	
		}
	}
	
	public override void OnMousePressed() {
		// A second press while an element is still held is ignored, so the selection does not
		// move.
		if (kGuiElementSelected == null) {
			kGuiElementSelected = GetGuiElementFromPostion(Input.mousePosition);
			if ( kGuiElementSelected != null ) {
				kGuiElementSelected.OnMousePressed();
			}
		}
	}
	
	public override void OnMouseReleased() {
		// true tells the element the release missed it: press A and let go over B or empty space
		// gives true, and only letting go over A gives false.
		bool state = true;
		if (kGuiElementSelected != null) {
			KGUIElement guiElement = GetGuiElementFromPostion(Input.mousePosition);
			if ( guiElement == kGuiElementSelected ) {
				state = false;
			}
			kGuiElementSelected.OnMouseReleased(state);
			kGuiElementSelected = null;
		}
	}
	
	public override void OnMouseReleased(bool isReleasedOutSide) {
		bool state = true;
		if (kGuiElementSelected != null) {
			if ( !isReleasedOutSide ) {
				KGUIElement guiElement = GetGuiElementFromPostion(Input.mousePosition);
				if ( guiElement == kGuiElementSelected ) {
					state = false;
				}
			}
			kGuiElementSelected.OnMouseReleased(state);
			kGuiElementSelected = null;
		}
	}
	
	public override void onTouchBegan(Touch touch) {
		// Unlike the mouse path, a new touch replaces any held element without releasing it first.
		kGuiElementSelected = GetGuiElementFromPostion(touch.position);
		if ( kGuiElementSelected != null ) {
			kGuiElementSelected.onTouchBegan(touch);
		}
	}
	
	public override void onTouchEnded(Touch touch, bool isReleasedOutSide) {
		bool state = true;
		if (kGuiElementSelected != null) {	
			if ( !isReleasedOutSide ) {
				KGUIElement guiElement = GetGuiElementFromPostion(touch.position);
				if ( guiElement == kGuiElementSelected ) {
					state = false;
				}
			}
			kGuiElementSelected.onTouchEnded(touch, state);
			kGuiElementSelected = null;
		}
	}
}
