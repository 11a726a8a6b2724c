using UnityEngine;

/// <summary>
/// K ruler.This class contains methods to add Rulers to the scene.
/// </summary>
[System.Serializable]
[AddComponentMenu("Calvarix SDK/Utility/Ruler")]
public class KRulerObject
{
	/// <summary>
	/// Field : Value to add to the parent rulers offset
	/// </summary>
	public float kRulerOffset;
	/// <summary>
	/// Field : Gizmo color for the instance of the ruler.
	/// </summary>
	public  Color kGizmoColor = Color.yellow;
	/// <summary>
	/// Field : is this vertical or horizontal.
	/// </summary>
	public bool kIsHorizontal = true;
	/// <summary>
	/// Field : Length of the ruler drawn.
	/// </summary>
	public float kRulerLength = 25f;
}
