/*
 * Message dialog styles: a toast, an OK dialog, or a yes-or-no choice.
 */
using UnityEngine;

public enum KEnumGUIMessageDialog {
	Toast = 0,
	Ok = 1,
	YesOrNo = 2,
}
