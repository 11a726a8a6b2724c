/*
 * Serializable pair of integer coordinates.
 */
using UnityEngine;

[System.Serializable]
public class KIntVector2 {
	public int x;
	
	public int y;
	
	/// <summary>
	/// Each read builds a new instance, so changing a returned vector never alters later Zero or
	/// One values.
	/// </summary>
	public static KIntVector2 Zero {
		get {
			KIntVector2 vector = new KIntVector2();
			vector.x = 0;
			vector.y = 0;
			return vector;
		}
	}
	
	public static KIntVector2 One {
		get {
			KIntVector2 vector = new KIntVector2();
			vector.x = 1;
			vector.y = 1;
			return vector;
		}
	}
}
