/*
 * Tween payload whose only job is to mark a tween as a camera fade through its type.
 */
using UnityEngine;

public sealed class KCameraFadeTweenObject : KTweenObject
{
	public KCameraFadeTweenObject()
	{
		kType = KEnumTweenObject.K_TWEEN_CAMERA_FADE;
	}
}
