using UnityEngine;

/// <summary>
/// KGUI aspect ratio.This class contains methods to test Aspect ratio - this is very usefull when changing guistyle on the run time
/// </summary>
public class KGUIAspectRatio 
{
	public const float K3X2 = 1.5f;
	/// <summary>
	/// Ratio constants are width divided by height.
	/// </summary>
	public const float K4X3 = 1.33333334f;
	public const float K5X4 = 1.25f;
	public const float K16X9 = 1.777777778f;
	public const float K16X10 = 1.6f;
	public const float KUNKNOWN = -1.0f;
	
	/// <summary>
	/// This value is computed on every read, so it reflects the current screen size.
	/// </summary>
	public static float kAspectRatio
	{
		get{
			float width = Screen.width;
			float height = Screen.height;
			return width/height;
		}
	}	
	
	public static bool IsResolutionOf(float ratio)
	{
		// This is an approximate comparison. A rounded ratio such as 1.77 will not match K16X9.
		return Mathf.Approximately(kAspectRatio,ratio);
	}
}
