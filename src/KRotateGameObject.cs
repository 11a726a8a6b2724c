using UnityEngine;

/// <summary>
/// Turns its object every frame by kSpeed degrees a second about kDirectionOfRotation.
/// </summary>
public class KRotateGameObject : MonoBehaviour
{
	public float kSpeed = 1.0f;
	public Vector3 kDirectionOfRotation = new Vector3(0, 0, 1);

	void Update()
	{
		transform.Rotate(kDirectionOfRotation * kSpeed * Time.deltaTime);
	}
}
