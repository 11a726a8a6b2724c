using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Single pad adapter that forwards Green Throttle button events to focused GUI managers and
/// toggles controller-only elements on connect and disconnect.
/// </summary>
public class KGTAtlasController : TalreLorController {
    
    private const int MAX_PLAYERS = 1;
    
    private GreenThrottle kGreenThrottle;
    
    protected TalreLorControllerType kType = TalreLorControllerType.K_GREEN_THROTTLE;
    
    private Hashtable kButtonStates = new Hashtable();
    
    private List<KGUIManager> kRegisteredGuiManagers = new List<KGUIManager>();
    
    private List<TalreLorControllerElement> talreLorControllerElements = new List<TalreLorControllerElement>();
    #region Singleton
    /// <summary>
    /// Singleton instance of the green throttle game controller
    /// </summary>
    
    private static KGTAtlasController kGTAtlasController = null;
    
    /// <summary>
    /// Lazy lookup: reuses a controller already in the scene, otherwise creates one that persists
    /// across scene loads.
    /// </summary>
    public static KGTAtlasController kInstance {
        get {
            if (kGTAtlasController == null) {
                // look for the green throttle controller in the scene 
                kGTAtlasController = FindObjectOfType(typeof(KGTAtlasController)) as KGTAtlasController;
                
                // if not found in the scene, create a new instance at runtime
                if (kGTAtlasController == null) {
                    GameObject kGTAtlasController_obj = new GameObject("KGTAtlasController");
                    kGTAtlasController = kGTAtlasController_obj.AddComponent(typeof(KGTAtlasController)) as KGTAtlasController;
                    // set as dont destroy on load so it survives scene loads
                    DontDestroyOnLoad(kGTAtlasController_obj);
                }
            }
            return kGTAtlasController;
        }
    }
    #endregion
    
    
    /// <summary>
    /// Awake bails out when a static instance is already set, so a duplicate never subscribes to
    /// the service events twice.
    /// </summary>
    public override void Awake() {
        if (kGTAtlasController != null && kGTAtlasController != this) {
            Destroy(gameObject);
            return;
        }
        base.Awake();
        
        // grab a reference to the controller
        kGreenThrottle = GreenThrottle.Instance;
        // The accelerometer is turned off because only button input is read here.
        kGreenThrottle.disableAccelerometer();
        
        // These subscriptions are static events, so they are removed in OnDestroy to keep a
        // destroyed instance from being called back.
        GreenThrottle.ControllerConnectedStateChange += OnControllerConnectedStateChange;
        GreenThrottle.OnButtonResponseChangeState += OnButtonStateChange;
        
        kRegisteredGuiManagers.Clear();
        talreLorControllerElements.Clear();
        
        // The component stays disabled because input arrives by events rather than through
        // per-frame polling.
        enabled = false;
    }
    
    private void OnDestroy() {
        GreenThrottle.ControllerConnectedStateChange -= OnControllerConnectedStateChange;
        GreenThrottle.OnButtonResponseChangeState -= OnButtonStateChange;
    }
    
    public override bool IsServiceAvailable() {
        return kGreenThrottle != null ? kGreenThrottle.isServiceActive : false;
    }
    
    
    public override void Start() {
    }
    
    /// <summary>
    /// Sent to the gaem to notify that it should register for controller state changes
    /// Searches all gameobjects that a associated with registerable KGUIManagers
    /// </summary>
    public override void OnRegisterGUIManager() {
        // search for KGUIManagers
        
        kRegisteredGuiManagers.Clear();
        // Rescans the whole scene, so call this again after loading screens or else new managers
        // and elements never get events.
        KGUIManager[] managers = FindObjectsOfType(typeof(KGUIManager)) as KGUIManager[];
        kRegisteredGuiManagers.AddRange(managers);
        
        talreLorControllerElements.Clear();
        TalreLorControllerElement[] guiElement = FindObjectsOfType(typeof(TalreLorControllerElement)) as TalreLorControllerElement[];
        talreLorControllerElements.AddRange(guiElement);
        
        // enable or disable game controller elements
        if (IsConnected()) {
            // Elements start out matching the current pad state, since no connect event fires for
            // a pad that was already connected.
            EnableGameControllerElements(true);
        } else {
            EnableGameControllerElements(false);
        }
    }
    
    /// <summary>
    /// With clearlist false the same manager can be added twice and then gets every event twice.
    /// </summary>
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
    /// <param name="button">the id of the button (0-7 for button id and 22-23 for l2 r2 respectively)</param>
    /// <param name="controller">the controller id</param>
    /// <param name="down">the state of the button</param>
    public override void OnButtonStateChange(int button, int controller, bool down) {
        // Only managers that are registered and hold focus get the event, so an open dialog that
        // takes focus stops input from reaching its parent.
        for (int i = 0; i < kRegisteredGuiManagers.Count; i++) {
            KGUIManager mgr = kRegisteredGuiManagers[i];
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
            // Null checks skip elements whose objects were destroyed after the last scan.
            if (element != null) element.OnElementEnable(state);
        }
    }
    
    /// <summary>
    /// Enables or disables the game controller elements when controller 1 connects or disconnects
    /// </summary>
    /// <param name="controller">the controller id</param>
    /// <param name="isconnected"></param>
    public override void OnControllerConnectedStateChange(int controller, bool isconnected) {
        // Only controller id 1 changes element visibility; other pads are ignored.
        if (controller == 1) {
            if (isconnected) {
                EnableGameControllerElements(true);
            } else {
                EnableGameControllerElements(false);
            }
        }
    }
    
    public override bool GetKey(int button, int player) {
        return GetKey(0, button, player);
    }
    
    public override bool GetKey(int button) {
        return GetKey(0,button,1);
    }
    
    public override bool GetKeyDown(int button) {
        return GetKey(1, button, 1);
    }
    
    public override bool GetKeyUp(int button) {
        return GetKey(2, button, 1);
    }
    
    /// <summary>
    /// type picks the first index of buttonState (0 held, 1 down, 2 up) and player is 1-based, so
    /// player 1 reads row 0. L1 and R1 read slots 22 and 23. Player 0 gives index -1 and throws.
    /// </summary>
    private bool GetKey(int type, int button, int player) {
        switch ((TalreLorButton)button) {
            case TalreLorButton.talreLorButtonA:
                return kGreenThrottle.buttonState[type, player-1, 0];
            case TalreLorButton.talreLorButtonB:
                return kGreenThrottle.buttonState[type, player-1, 1];
            case TalreLorButton.talreLorButtonX:
                return kGreenThrottle.buttonState[type, player-1, 2];
            case TalreLorButton.talreLorButtonY:
                return kGreenThrottle.buttonState[type, player-1, 3];
            case TalreLorButton.talreLorButtonLB:
                return kGreenThrottle.buttonState[type, player-1, 4];
            case TalreLorButton.talreLorButtonRB:
                return kGreenThrottle.buttonState[type, player-1, 5];
            case TalreLorButton.talreLorButtonStart:
                return kGreenThrottle.buttonState[type, player-1, 6];
            case TalreLorButton.talreLorButtonSelect:
                return kGreenThrottle.buttonState[type, player-1, 7];
            case TalreLorButton.talreLorButtonL1:
                return kGreenThrottle.buttonState[type, player-1, 22];
            case TalreLorButton.talreLorButtonR1:
                return kGreenThrottle.buttonState[type, player-1, 23];
            default:
                return false;
        }
    }
    
    public override bool IsConnected() {
        // Reads slot 0, which matches player 1 in the zero-based row indexing used by GetKey.
        return kGreenThrottle.connectedState[0];
    }
    
    public override bool IsConnected(int controller) {
        // Ids above 4 return false without reading the array.
        if (controller > 4) {
            return false; // not supported
        }
        return kGreenThrottle.connectedState[controller - 1];
    }
}
