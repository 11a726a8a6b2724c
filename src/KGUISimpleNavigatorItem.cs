/*
 * Switches a navigator item between its kNormal and kSelected objects. Awake and OnEnable reapply
 * kIsSelected, which Select never updates, so enabling the item again restores the inspector
 * value.
 */
using UnityEngine;

public class KGUISimpleNavigatorItem : KGUIBaseNavigatorItem {
	public GameObject kNormal;
	public GameObject kSelected;
	
	public bool kIsSelected;
	
	void Awake() {
		Select(kIsSelected);
	}
	
	void Start() {
	}
	
	void OnEnable() {
		Select(kIsSelected);
	}
	
	public override void Select(bool state) {
		if (state) {
			if (kNormal != null) kNormal.SetActiveRecursively(false);
			if (kSelected != null) kSelected.SetActiveRecursively(true);
		} else {
			if (kNormal != null) kNormal.SetActiveRecursively(true);
			if (kSelected != null) kSelected.SetActiveRecursively(false);
		}
	}
}
