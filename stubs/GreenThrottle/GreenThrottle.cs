// Stand-in for the Green Throttle gamepad SDK (not the SDK's code): a device with no service and no controller
// connected. Nothing is connected and no button is pressed unless a test calls SetConnected or SetButton, which set
// the state and raise the SDK's events as a real pad would.
//
// Controller ids in the events are 1-based (controller 1 is player 1); the state tables are 0-based:
// connectedState[controller - 1], buttonState[kind, controller - 1, button] with kind 0 held, 1 went down, 2 went up.
// A press or release counts as "went down"/"went up" in the frame it was made and in the next one (so one made
// between EngineHost.Step calls is seen by the scripts during the next Step only).
using UnityEngine;

public class GreenThrottle
{
	const int MaxControllers = 4;
	const int ButtonCount = 24;

	public delegate void ButtonResponseDelegate(int button, int controller, bool down);
	public delegate void ControllerConnectedStateChangeDelegate(int controller, bool isconnected);

	public static event ButtonResponseDelegate OnButtonResponseChangeState;
	public static event ControllerConnectedStateChangeDelegate ControllerConnectedStateChange;

	static GreenThrottle s_Instance;

	/// <summary>True once a controller has been connected (the pad's service is running); false on a plain machine.</summary>
	public bool isServiceActive;

	/// <summary>Whether each controller is connected, by 0-based index.</summary>
	public readonly bool[] connectedState = new bool[MaxControllers];

	/// <summary>Read as buttonState[kind, controller index, button]: kind 0 held, 1 went down, 2 went up.</summary>
	public readonly ButtonTable buttonState = new ButtonTable();

	public static GreenThrottle Instance
	{
		get
		{
			if (s_Instance == null)
			{
				s_Instance = new GreenThrottle();
			}
			return s_Instance;
		}
	}

	public void disableAccelerometer()
	{
	}

	/// <summary>For tests: connects or disconnects controller (1-based) and raises ControllerConnectedStateChange.
	/// Connecting also starts the service (isServiceActive).</summary>
	public void SetConnected(int controller, bool connected)
	{
		connectedState[controller - 1] = connected;
		if (connected)
		{
			isServiceActive = true;
		}
		if (ControllerConnectedStateChange != null)
		{
			ControllerConnectedStateChange(controller, connected);
		}
	}

	/// <summary>For tests: presses (down true) or releases a button on controller (1-based) and raises
	/// OnButtonResponseChangeState. Nothing changes if the button is already in that state.</summary>
	public void SetButton(int button, int controller, bool down)
	{
		if (!buttonState.Set(controller - 1, button, down))
		{
			return;
		}
		if (OnButtonResponseChangeState != null)
		{
			OnButtonResponseChangeState(button, controller, down);
		}
	}

	/// <summary>For tests: a new device (nothing connected, nothing pressed) and no event subscribers.</summary>
	public static void Reset()
	{
		s_Instance = null;
		OnButtonResponseChangeState = null;
		ControllerConnectedStateChange = null;
	}

	public class ButtonTable
	{
		readonly bool[,] m_Held = new bool[MaxControllers, ButtonCount];
		readonly int[,] m_ChangedFrame = new int[MaxControllers, ButtonCount];

		internal ButtonTable()
		{
			for (int c = 0; c < MaxControllers; c++)
			{
				for (int b = 0; b < ButtonCount; b++)
				{
					m_ChangedFrame[c, b] = int.MinValue;
				}
			}
		}

		public bool this[int kind, int controllerIndex, int button]
		{
			get
			{
				bool held = m_Held[controllerIndex, button];
				int frame = m_ChangedFrame[controllerIndex, button];
				bool changedNow = Time.frameCount >= frame && Time.frameCount <= frame + 1;
				switch (kind)
				{
					case 0:
						return held;
					case 1:
						return held && changedNow;
					case 2:
						return !held && changedNow;
					default:
						return false;
				}
			}
		}

		internal bool Set(int controllerIndex, int button, bool down)
		{
			if (m_Held[controllerIndex, button] == down)
			{
				return false;
			}
			m_Held[controllerIndex, button] = down;
			m_ChangedFrame[controllerIndex, button] = Time.frameCount;
			return true;
		}
	}
}
