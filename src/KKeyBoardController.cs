using System.Collections.Generic;
using UnityEngine;

public class KKeyBoardController : TalreLorController {
	
	private List<KGUIManager> kRegisteredGuiManagers = new List<KGUIManager>();
    
    private List<TalreLorControllerElement> talreLorControllerElements = new List<TalreLorControllerElement>();

	#region Singleton
	/// <summary>
	/// Singleton instance of the keyboard controller
	/// </summary>
	
	private static KKeyBoardController _kInstance = null;
	
	/// <summary>
	/// Same lazy lookup as the pad controller, but Awake has no duplicate guard here, so an
	/// instance placed in the scene and a created one can both exist.
	/// </summary>
	public static KKeyBoardController kInstance {
	    get {
	        if (_kInstance == null) {
	            // look for the keyboard controller in the scene 
	            _kInstance = FindObjectOfType(typeof(KKeyBoardController)) as KKeyBoardController;
	            
	            // if not found in the scene, create a new instance at runtime
	            if (_kInstance == null) {
	                GameObject _kInstance_obj = new GameObject("KKeyBoardController");
	                _kInstance = _kInstance_obj.AddComponent(typeof(KKeyBoardController)) as KKeyBoardController;
	                // set as dont destroy on load so it survives scene loads
                    DontDestroyOnLoad(_kInstance_obj);
	            }
	        }
	        return _kInstance;
	    }
	}
	#endregion
    
    public override void Awake() {
        base.Awake();
		// Marks this controller with a gamepad type value, not a keyboard one.
		kType = TalreLorControllerType.K_OUYA_CONTROLLER;
    }
    
    public override void Start() {
        
    }
    
    public override void Update() {
        // Each key sends one down event and one up event, so managers see the same press and
        // release pair a pad gives. Return maps to A and Escape to B.
        if (Input.GetKeyDown(KeyCode.Return)) OnButtonStateChange((int)TalreLorButton.talreLorButtonA, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.Return)) OnButtonStateChange((int)TalreLorButton.talreLorButtonA, (int)KControllerID.K_PLAYER_1, false);

        if (Input.GetKeyDown(KeyCode.Escape)) OnButtonStateChange((int)TalreLorButton.talreLorButtonB, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.Escape)) OnButtonStateChange((int)TalreLorButton.talreLorButtonB, (int)KControllerID.K_PLAYER_1, false);

        if (Input.GetKeyDown(KeyCode.LeftArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADLeft, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.LeftArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADLeft, (int)KControllerID.K_PLAYER_1, false);

        if (Input.GetKeyDown(KeyCode.RightArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADRight, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.RightArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADRight, (int)KControllerID.K_PLAYER_1, false);

        if (Input.GetKeyDown(KeyCode.UpArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADUp, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.UpArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADUp, (int)KControllerID.K_PLAYER_1, false);

        if (Input.GetKeyDown(KeyCode.DownArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADDown, (int)KControllerID.K_PLAYER_1, true);
        if (Input.GetKeyUp(KeyCode.DownArrow)) OnButtonStateChange((int)TalreLorButton.talreLorButtonDPADDown, (int)KControllerID.K_PLAYER_1, false);
    }
    
    /// <summary>
    /// Sent to the gaem to notify that it should register for controller state changes
    /// Searches all gameobjects that a associated with registerable KGUIManagers
    /// </summary>
    public override void OnRegisterGUIManager() {
        // search for KGUIManagers
        
        kRegisteredGuiManagers.Clear();
        // Rescans the scene just as the pad controller does; call it again after loading new
        // screens.
        KGUIManager[] managers = FindObjectsOfType(typeof(KGUIManager)) as KGUIManager[];
        kRegisteredGuiManagers.AddRange(managers);
        
        talreLorControllerElements.Clear();
        TalreLorControllerElement[] guiElement = FindObjectsOfType(typeof(TalreLorControllerElement)) as TalreLorControllerElement[];
        talreLorControllerElements.AddRange(guiElement);
        
        // enable or disable game controller elements
        if (IsConnected()) {
            EnableGameControllerElements(true);
        } else {
            EnableGameControllerElements(false);
        }
    }
    
    public override void OnRegisterGUIManager(KGUIManager manager, bool clearlist) {
        if (clearlist) kRegisteredGuiManagers.Clear();
        kRegisteredGuiManagers.Add(manager);
    }
    
    public override void OnRegisterGUIManager(KGUIManager[] managers, bool clearlist) {
        if (clearlist) kRegisteredGuiManagers.Clear();
        kRegisteredGuiManagers.AddRange(managers);
    }

    /// <summary>
    /// Event functions
    /// </summary>
    /// <param name="button">the id of the button</param>
    /// <param name="controller">the controller id</param>
    /// <param name="down">the state of the button</param>
    public override void OnButtonStateChange(int button, int controller, bool down) {
        for (int i = 0; i < kRegisteredGuiManagers.Count; i++) {
            KGUIManager mgr = kRegisteredGuiManagers[i];
            // Only focused, registered managers get events, so a dialog holding focus stops input
            // from reaching the screen behind it.
            if (mgr != null && mgr.kIsRegisterForGameController && mgr.kIsFocus) {
                mgr.OnGameControllerEvent(button, controller, down);
            }
        }
    }
    
    /// <summary>
    /// Enables all of the game controller elements.
    /// Useful if the controller gets turned off and turns back on in the middle of using your app
    /// </summary>
    /// <param name='state'>
    /// State.
    /// </param>
    public void EnableGameControllerElements(bool state) {
        for (int i = 0; i < talreLorControllerElements.Count; i++) {
            TalreLorControllerElement element = talreLorControllerElements[i];
            if (element != null) element.OnElementEnable(state);
        }
    }
    
    /// <summary>
    /// Enables or disables the game controller elements when controller 1 connects or disconnects
    /// </summary>
    /// <param name="controller">the controller id</param>
    /// <param name="isconnected"></param>
    public override void OnControllerConnectedStateChange(int controller, bool isconnected) {
        // Nothing in this class calls this method; it only reacts when some other code passes
        // controller 1.
        if (controller == 1) {
            if (isconnected) {
                EnableGameControllerElements(true);
            } else {
                EnableGameControllerElements(false);
            }
        }
    }
    
    /// <summary>
    /// Here the button value is read as a Unity KeyCode, not as a TalreLorButton.
    /// </summary>
    public override bool GetKey(int button) {
        return Input.GetKey((KeyCode)button);
    }
    
    public override bool GetKeyDown(int button) {
        return Input.GetKeyDown((KeyCode)button);
    }
    
    public override bool GetKeyUp(int button) {
        return Input.GetKeyUp((KeyCode)button);
    }
    
    public override bool IsConnected() {
        // The keyboard is treated as always present.
        return true;
    }
    
}
