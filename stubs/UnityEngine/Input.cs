// Stand-in for the Unity engine (not Unity's code): Input, Touch and KeyCode, fed by EngineHost; the mouse also
// sends OnMouseEnter/Over/Exit/Down/Drag/Up/UpAsButton to the collider under it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TouchPhase
	{
		Began = 0,
		Moved = 1,
		Stationary = 2,
		Ended = 3,
		Canceled = 4
	}

	public struct Touch
	{
		public int fingerId { get; internal set; }
		public Vector2 position { get; internal set; }
		public Vector2 deltaPosition { get; internal set; }
		public int tapCount { get; internal set; }
		public TouchPhase phase { get; internal set; }
	}

	public enum KeyCode
	{
		None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
		Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
		A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Delete = 127,
		UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
		RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
		Mouse0 = 323, Mouse1, Mouse2,
		JoystickButton0 = 330, JoystickButton1, JoystickButton2, JoystickButton3, JoystickButton4, JoystickButton5,
		JoystickButton6, JoystickButton7, JoystickButton8, JoystickButton9
	}

	public static class Input
	{
		static readonly List<Touch> s_Touches = new List<Touch>();
		static readonly HashSet<KeyCode> s_Held = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Down = new HashSet<KeyCode>();
		static readonly HashSet<KeyCode> s_Up = new HashSet<KeyCode>();
		static readonly bool[] s_MouseHeld = new bool[3];
		static readonly bool[] s_MouseDown = new bool[3];
		static readonly bool[] s_MouseUp = new bool[3];
		static Vector3 s_MousePosition;
		static bool s_MouseUsed;
		static Collider s_MouseOver;
		static Collider s_MousePressed;

		/// <summary>
		/// SetTouch never moves the mouse or presses its buttons here, whatever this flag holds,
		/// unlike Unity, where true makes touches also drive the mouse.
		/// </summary>
		public static bool simulateMouseWithTouches = true;

		public static Touch[] touches { get { return s_Touches.ToArray(); } }
		public static int touchCount { get { return s_Touches.Count; } }
		public static Vector3 mousePosition { get { return s_MousePosition; } }

		public static Touch GetTouch(int index)
		{
			return s_Touches[index];
		}

		public static bool GetKey(KeyCode key) { return s_Held.Contains(key); }
		public static bool GetKeyDown(KeyCode key) { return s_Down.Contains(key); }
		public static bool GetKeyUp(KeyCode key) { return s_Up.Contains(key); }
		public static bool GetKey(string name) { return s_Held.Contains(KeyFromName(name)); }
		public static bool GetKeyDown(string name) { return s_Down.Contains(KeyFromName(name)); }
		public static bool GetKeyUp(string name) { return s_Up.Contains(KeyFromName(name)); }

		internal static KeyCode KeyFromName(string name)
		{
			switch (name)
			{
				case "left": return KeyCode.LeftArrow;
				case "right": return KeyCode.RightArrow;
				case "up": return KeyCode.UpArrow;
				case "down": return KeyCode.DownArrow;
				case "space": return KeyCode.Space;
				case "escape": return KeyCode.Escape;
				case "return": case "enter": return KeyCode.Return;
				case "tab": return KeyCode.Tab;
				case "backspace": return KeyCode.Backspace;
			}
			if (name.Length == 1 && char.IsDigit(name[0]))
				return KeyCode.Alpha0 + (name[0] - '0');
			KeyCode key;
			// Names outside the switch fall back to KeyCode enum names, ignoring case, so "a" or
			// "leftshift" work here while Unity's spaced names such as "left shift" throw, and a
			// numeric string of two or more digits parses as a raw enum value.
			if (Enum.TryParse(name, true, out key))
				return key;
			throw new ArgumentException("Input Key named: " + name + " is unknown");
		}

		#region host side
		internal static void SetTouch(int fingerId, Vector2 position, TouchPhase phase)
		{
			int i = s_Touches.FindIndex(t => t.fingerId == fingerId);
			// A new touch always starts with tapCount 1 and nothing raises it, whereas Unity
			// counts quick repeated taps.
			Touch touch = i >= 0 ? s_Touches[i] : new Touch { fingerId = fingerId, position = position, tapCount = 1 };
			touch.deltaPosition = position - touch.position;
			touch.position = position;
			touch.phase = phase;
			if (i >= 0)
				s_Touches[i] = touch;
			else
				s_Touches.Add(touch);
		}

		internal static void SetKey(KeyCode key, bool down)
		{
			if (down)
			{
				if (s_Held.Add(key))
					s_Down.Add(key);
			}
			else if (s_Held.Remove(key))
				s_Up.Add(key);
		}

		internal static void SetMousePosition(Vector2 position)
		{
			s_MouseUsed = true;
			s_MousePosition = new Vector3(position.x, position.y, 0.0f);
		}

		internal static void SetMouseButton(int button, bool down)
		{
			s_MouseUsed = true;
			if (down && !s_MouseHeld[button])
				s_MouseDown[button] = true;
			if (!down && s_MouseHeld[button])
				s_MouseUp[button] = true;
			s_MouseHeld[button] = down;
		}

		internal static void EndFrame()
		{
			s_Touches.RemoveAll(t => t.phase == TouchPhase.Ended || t.phase == TouchPhase.Canceled);
			for (int i = 0; i < s_Touches.Count; i++)
			{
				Touch t = s_Touches[i];
				t.phase = TouchPhase.Stationary;
				t.deltaPosition = Vector2.zero;
				s_Touches[i] = t;
			}
			s_Down.Clear();
			s_Up.Clear();
			for (int i = 0; i < 3; i++)
				s_MouseDown[i] = s_MouseUp[i] = false;
		}

		internal static void SendMouseEvents()
		{
			if (!s_MouseUsed)
				return;
			Collider hit = null;
			foreach (Camera camera in Camera.SortedCameras())
			{
				RaycastHit info;
				if (Physics.Raycast(camera.ScreenPointToRay(s_MousePosition), out info, Mathf.Infinity, camera.cullingMask))
				{
					hit = info.collider;
					break;
				}
			}
			if (s_MouseOver != hit)
			{
				if (s_MouseOver != null)
					s_MouseOver.gameObject.SendMessage("OnMouseExit", SendMessageOptions.DontRequireReceiver);
				if (hit != null)
					hit.gameObject.SendMessage("OnMouseEnter", SendMessageOptions.DontRequireReceiver);
				s_MouseOver = hit;
			}
			else if (hit != null)
				hit.gameObject.SendMessage("OnMouseOver", SendMessageOptions.DontRequireReceiver);
			if (s_MouseDown[0] && hit != null)
			{
				s_MousePressed = hit;
				hit.gameObject.SendMessage("OnMouseDown", SendMessageOptions.DontRequireReceiver);
			}
			else if (s_MouseHeld[0] && s_MousePressed != null)
				s_MousePressed.gameObject.SendMessage("OnMouseDrag", SendMessageOptions.DontRequireReceiver);
			if (s_MouseUp[0] && s_MousePressed != null)
			{
				Collider pressed = s_MousePressed;
				s_MousePressed = null;
				pressed.gameObject.SendMessage("OnMouseUp", SendMessageOptions.DontRequireReceiver);
				if (pressed == hit)
					pressed.gameObject.SendMessage("OnMouseUpAsButton", SendMessageOptions.DontRequireReceiver);
			}
		}

		internal static void Reset()
		{
			s_Touches.Clear();
			s_Held.Clear();
			s_Down.Clear();
			s_Up.Clear();
			for (int i = 0; i < 3; i++)
				s_MouseHeld[i] = s_MouseDown[i] = s_MouseUp[i] = false;
			s_MousePosition = Vector3.zero;
			s_MouseUsed = false;
			s_MouseOver = s_MousePressed = null;
		}
		#endregion
	}
}
