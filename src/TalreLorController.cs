using UnityEngine;

/// <summary>
/// Buttons as the controllers send them. L1 and R1 are 6 and 7, the page buttons of the swipe lists.
/// </summary>
public enum TalreLorButton {
	talreLorButtonA = 0,
	talreLorButtonB = 1,
	talreLorButtonX = 2,
	talreLorButtonY = 3,
	talreLorButtonLB = 4,
	talreLorButtonRB = 5,
	talreLorButtonL1 = 6,
	talreLorButtonR1 = 7,
	talreLorButtonStart = 8,
	talreLorButtonSelect = 9,
	talreLorButtonDPADUp = 10,
	talreLorButtonDPADDown = 11,
	talreLorButtonDPADLeft = 12,
	talreLorButtonDPADRight = 13
};

/// <summary>
/// Controller ids are 1-based, as the pad controller's player argument.
/// </summary>
public enum KControllerID {
	K_PLAYER_1 = 1
};

/***************************************************************************
TalreLorController is the base of the game controllers (keyboard, pad, dummy).
They send button changes to the registered KGUIManagers.
***************************************************************************/
public abstract class TalreLorController : MonoBehaviour
{
	protected TalreLorControllerType kType;

	public virtual void Awake()
	{
	}

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
	}

	public virtual bool IsServiceAvailable()
	{
		return false;
	}

	/// <summary>
	/// Unity calls this after a scene finishes loading: the controller registers that scene's KGUIManagers.
	/// </summary>
	public virtual void OnLevelWasLoaded(int level)
	{
		OnRegisterGUIManager();
	}

	public virtual void OnRegisterGUIManager()
	{
	}

	public virtual void OnRegisterGUIManager(KGUIManager manager, bool clearlist)
	{
	}

	public virtual void OnRegisterGUIManager(KGUIManager[] managers, bool clearlist)
	{
	}

	public virtual void OnButtonStateChange(int button, int controller, bool down)
	{
	}

	public virtual void OnControllerConnectedStateChange(int controller, bool isconnected)
	{
	}

	public virtual bool GetKey(int button)
	{
		return false;
	}

	public virtual bool GetKey(int button, int player)
	{
		return GetKey(button);
	}

	public virtual bool GetKeyDown(int button)
	{
		return false;
	}

	public virtual bool GetKeyUp(int button)
	{
		return false;
	}

	public virtual bool IsConnected()
	{
		return false;
	}

	public virtual bool IsConnected(int controller)
	{
		return IsConnected();
	}
}
