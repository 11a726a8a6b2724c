/*
 * Holds a pixel position that stays editable in edit mode.
 */
using UnityEngine;

[ExecuteInEditMode]
public class KGUITransform : MonoBehaviour {

	public Vector2 PositionInPixels = Vector2.zero;
}
