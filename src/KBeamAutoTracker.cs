/*
 * Turns this object about Z toward the first KSimpleSpy found in the scene. Awake picks the target
 * and the first "_end" transform under a direct child, and disables the component if either is
 * missing. LateUpdate then slerps toward the target angle, turning faster as the target nears the
 * beam end.
 */
using UnityEngine;

/// <summary>
/// Rotate the specified beam to the specified target.
/// </summary>
public class KBeamAutoTracker : MonoBehaviour
{
	public Vector3 kRotationOffset	= Vector3.zero;
	public float kSpeedOfRotate		= 1.0f;

	private Transform kTarget		= null;
	private Transform kTransform	= null;
	private float kDistanceToTime	= 0.0f;
	private Transform kBeamEndTransform = null;

	private Vector3 kTargetLastPosition = Vector3.zero;
	private Vector3 _velocity = Vector3.zero;
	
	private void Awake()
	{
		KSimpleSpy spy = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
		
		if(spy != null) kTarget = spy.transform;
		
		kTransform = transform;

		// Only the first child with an "_end" child is used; the loop breaks on the first match.
		for(int i=0;i < kTransform.GetChildCount();i++)
		{
			Transform tr = kTransform.GetChild(i).FindChild("_end");

			if(tr != null)
			{
				kBeamEndTransform = tr;break;
			}
		}

		// Disabling here keeps LateUpdate from touching a null target or end.
		if(kTarget == null || kBeamEndTransform == null) enabled = false;
	}
	
	private void LateUpdate()
	{
		Vector3 diff = kTarget.position - kTransform.position;
		float length = Vector3.Distance(kTarget.position, kBeamEndTransform.position);
		// Angle in degrees of the target in the XY plane; only the Z part of kRotationOffset is
		// applied.
		float angle = Mathf.Atan2(diff.y, diff.x) * Mathf.Rad2Deg;

		// Example: deltaTime 0.02, speed 1, length 2 gives 0.01 of the way per frame. A length of
		// zero divides to infinity and clamps to a full snap.
		kDistanceToTime = Mathf.Clamp(Time.deltaTime * kSpeedOfRotate / length, 0f, 1f);
		kTransform.rotation = Quaternion.Slerp(kTransform.rotation, Quaternion.Euler(0, 0, angle + kRotationOffset.z), kDistanceToTime);
	}
}
