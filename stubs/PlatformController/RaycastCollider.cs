// A small working replacement for the outside raycast platform character controller package, written from its
// callers in src/, not the package's code.
using UnityEngine;

/// <summary>
/// One ray of a character: it starts at transform.position + offset (world axes) and looks distance units in
/// its direction. The controller fills a null transform with its own.
/// </summary>
[System.Serializable]
public class RaycastCollider
{
	public Vector3 offset;
	public float distance;
	public RC_Direction direction;
	public Transform transform;

	public RaycastCollider()
	{
	}

	/// <summary>
	/// True when something on the layer mask lies within distance + lookAhead.
	/// </summary>
	public bool IsColliding(int layerMask, float lookAhead = 0.0f)
	{
		return GetCollision(layerMask, lookAhead).collider != null;
	}

	/// <summary>
	/// The nearest hit within distance + lookAhead, or an empty hit (no collider, distance 0).
	/// </summary>
	public RaycastHit GetCollision(int layerMask, float lookAhead = 0.0f)
	{
		RaycastHit hit;
		Vector3 rayDirection = DirectionVector();
		if (transform == null || rayDirection == Vector3.zero)
		{
			return new RaycastHit();
		}
		if (Physics.Raycast(transform.position + offset, rayDirection, out hit, distance + lookAhead, layerMask))
		{
			return hit;
		}
		return new RaycastHit();
	}

	public void DrawRayCast()
	{
		if (transform != null)
		{
			Debug.DrawRay(transform.position + offset, DirectionVector() * distance, Color.green);
		}
	}

	private Vector3 DirectionVector()
	{
		switch (direction)
		{
			case RC_Direction.UP:
				return Vector3.up;
			case RC_Direction.DOWN:
				return Vector3.down;
			case RC_Direction.LEFT:
				return Vector3.left;
			case RC_Direction.RIGHT:
				return Vector3.right;
		}
		return Vector3.zero;
	}
}
