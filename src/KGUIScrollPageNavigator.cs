/*
 * Keeps a page index for a list of navigator items and shows it by selecting the item at that
 * index and deselecting all others. An index of -1 means no page is selected, and Reset returns to
 * that.
 */
using UnityEngine;
using System.Collections.Generic;

public class KGUIScrollPageNavigator : MonoBehaviour {
	public float kItemsBetweenSpan = 0.5f;
	public List<KGUIBaseNavigatorItem> kNavigatorItems = new List<KGUIBaseNavigatorItem>();
	
	private int kCurrentIndex = -1;
	
	public void Reset() {
		kCurrentIndex = -1;
		for (int i=0; i<kNavigatorItems.Count; ++i) {
			kNavigatorItems[i].Select(false);
		}
	}
	
	public void SetIndex(int index) {
		kCurrentIndex = index;
		SelectItem(kCurrentIndex);
	}
	
	public int GetIndex() {
		return kCurrentIndex;
	}

	/// <summary>
	/// Next and Previous only clamp the index and do not change which item is selected. With an
	/// empty list Next leaves -1, and Previous from -1 gives 0.
	/// </summary>
	public void Next() {
		kCurrentIndex++;
		if ( kCurrentIndex >= kNavigatorItems.Count) kCurrentIndex = kNavigatorItems.Count-1;
	}
	
	public void Previous() {
		kCurrentIndex--;
		if ( kCurrentIndex <= 0) kCurrentIndex = 0;
	}
	
	private void SelectItem(int index) {
		for (int i=0; i<kNavigatorItems.Count; ++i) {
			if (i==index) {
				kNavigatorItems[i].Select(true);
			} else {
				kNavigatorItems[i].Select(false);
			}
		}
	}
}
