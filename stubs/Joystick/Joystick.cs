// Small replacement for the on-screen joystick script (not its original code), driven by UnityEngine.Input touches.
// A touch that begins inside touchZone (screen pixels, origin bottom-left as touch positions are) is tracked until it
// ends or is canceled. While tracked, position is the touch's offset from where it began divided by radius, each axis
// clamped to -1..1, and tapCount is the touch's tapCount. Once it ends both return to zero. A zero-size touchZone
// catches no touch.
using UnityEngine;

public class Joystick : MonoBehaviour
{
	/// <summary>The screen area, in pixels, where a touch must begin to take the joystick.</summary>
	public Rect touchZone;

	/// <summary>The offset in pixels that gives a full deflection (1) on an axis.</summary>
	public float radius = 50.0f;

	const int kNoFinger = -1;

	int m_FingerId = kNoFinger;
	Vector2 m_Start;
	Vector2 m_Position;
	int m_TapCount;

	public Vector2 position
	{
		get { return m_Position; }
	}

	public int tapCount
	{
		get { return m_TapCount; }
	}

	void Update()
	{
		Touch[] touches = Input.touches;
		if (m_FingerId != kNoFinger)
		{
			int index = FindFinger(touches, m_FingerId);
			if (index < 0 || touches[index].phase == TouchPhase.Ended || touches[index].phase == TouchPhase.Canceled)
			{
				Release();
			}
			else
			{
				Follow(touches[index]);
			}
			return;
		}
		for (int i = 0; i < touches.Length; i++)
		{
			if (touches[i].phase == TouchPhase.Began && touchZone.Contains(touches[i].position))
			{
				m_FingerId = touches[i].fingerId;
				m_Start = touches[i].position;
				Follow(touches[i]);
				return;
			}
		}
	}

	void OnDisable()
	{
		Release();
	}

	void Follow(Touch touch)
	{
		Vector2 offset = touch.position - m_Start;
		float scale = radius > 0.0f ? 1.0f / radius : 0.0f;
		m_Position = new Vector2(Mathf.Clamp(offset.x * scale, -1.0f, 1.0f), Mathf.Clamp(offset.y * scale, -1.0f, 1.0f));
		m_TapCount = touch.tapCount;
	}

	void Release()
	{
		m_FingerId = kNoFinger;
		m_Position = Vector2.zero;
		m_TapCount = 0;
	}

	static int FindFinger(Touch[] touches, int fingerId)
	{
		for (int i = 0; i < touches.Length; i++)
		{
			if (touches[i].fingerId == fingerId)
			{
				return i;
			}
		}
		return -1;
	}
}
