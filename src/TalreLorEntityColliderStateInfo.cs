/*
 * Snapshots a collider's local position and shape into plain fields and writes them back later, so
 * one collider can switch between stored states. The type argument picks which shape fields are
 * used, and it must match the collider's actual class.
 */
using System;
using UnityEngine;

[Serializable]
public class TalreLorEntityColliderStateInfo
{
	public KEnumGameEntityColliderState kState;
	/// <summary>
	/// Local position of the collider's transform, not its world position.
	/// </summary>
	public Vector3 kPostion = Vector3.zero;
	public Vector3 kCenter = Vector3.zero;
	/// <summary>
	/// Holds the box size, or the radius in x for spheres and capsules, plus the height in y for
	/// capsules.
	/// </summary>
	public Vector3 kSize = Vector3.one;

	public void Set(Collider collider, KEnumGameEntityColliderType type)
	{
		if(collider != null)
		{
			kPostion = collider.transform.localPosition;

			switch(type)
			{
				case KEnumGameEntityColliderType.Box:
				{
					// If the cast fails, only the position is stored and the shape fields keep
					// their earlier values.
					BoxCollider c = collider as BoxCollider;
					if(c != null)
					{
						kCenter = c.center;
						kSize = c.size;
					}
				}
				break;
				
				case KEnumGameEntityColliderType.Sphere:
				{
					SphereCollider c = collider as SphereCollider;
					if(c != null)
					{
						kCenter = c.center;
						kSize.x = c.radius;
					}
				}
				break;
				
				case KEnumGameEntityColliderType.Capsule:
				{
					CapsuleCollider c = collider as CapsuleCollider;
					if(c != null)
					{
						kCenter = c.center;
						kSize.x = c.radius;
						kSize.y = c.height;
					}
				}
				break;
			}
		}
	}

	public void Change(Collider collider, KEnumGameEntityColliderType type)
	{
		if(collider != null)
		{
			collider.transform.localPosition = kPostion;
			
			switch(type)
			{
				case KEnumGameEntityColliderType.Box:
				{
					BoxCollider c = collider as BoxCollider;
					if(c != null)
					{
						c.size = kSize;
						c.center = kCenter;
					}
				}
				break;
				
				case KEnumGameEntityColliderType.Sphere:
				{
					SphereCollider c = collider as SphereCollider;
					if(c != null)
					{
						c.center = kCenter;
						c.radius = kSize.x;
					}
				}
				break;
				
				case KEnumGameEntityColliderType.Capsule:
				{
					CapsuleCollider c = collider as CapsuleCollider;
					if(c != null)
					{
						c.center = kCenter;
						c.radius = kSize.x;
						c.height = kSize.y;
					}
				}
				break;
			}
		}
	}
}
