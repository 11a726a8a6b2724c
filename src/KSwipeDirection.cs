using UnityEngine;

public enum Swipe {
	None,
	Up,
	Down,
	Left,
	Right
};

/// <summary>
/// Sorts a touch's begin, moves and end into a swipe direction. A move shorter than
/// kMinSwipeDistance pixels is no swipe.
/// </summary>
public class KSwipeDirection : MonoBehaviour
{
	public float kMinSwipeDistance = 20.0f;

	private Vector2 kStartPosition;
	private Vector2 kEndPosition;

	public void OnTouchBegin(Touch touch)
	{
		kStartPosition = touch.position;
		kEndPosition = touch.position;
	}

	public void OnTouchMoved(Touch touch)
	{
		kEndPosition = touch.position;
	}

	public void OnTouchEnd(Touch touch)
	{
		kEndPosition = touch.position;
	}

	/// <summary>
	/// The larger axis of the move gives the direction.
	/// </summary>
	public Swipe GetSwipeDirection()
	{
		Vector2 kDelta = new Vector2(kEndPosition.x - kStartPosition.x, kEndPosition.y - kStartPosition.y);
		if (kDelta.magnitude < kMinSwipeDistance)
			return Swipe.None;
		if (Mathf.Abs(kDelta.x) > Mathf.Abs(kDelta.y))
			return kDelta.x > 0 ? Swipe.Right : Swipe.Left;
		return kDelta.y > 0 ? Swipe.Up : Swipe.Down;
	}
}
