/*
 * Payload attached to a camera-move tween, giving the names and indices of the GUI screens it
 * starts and ends on; the parameterless constructor leaves "Error" and -1 in place.
 */
using UnityEngine;

public sealed class KCameraTweenObject : KTweenObject
{
	public string kEndSceneName = "Error";
	public string kStartSceneName = "Error";
	public int kStartSceneIndex = -1;
	public int kEndSceneIndex = -1;
	public KCameraTweenObject()
	{
		kType = KEnumTweenObject.K_TWEEN_CAMERA;
	}
	/// <summary>
	/// The third argument is the start index and the fourth the end index.
	/// </summary>
	public KCameraTweenObject(string startname,string endname,int sceneindex,int endindex)
	{
		kStartSceneName = startname;
		kEndSceneName = endname;
		kStartSceneIndex = sceneindex;
		kEndSceneIndex = endindex;
		kType = KEnumTweenObject.K_TWEEN_CAMERA;
	}
}
