/*
 * Gathers shared enumerations, a swipe data struct, a platform action interface and a GUI callback
 * delegate used across gameplay, GUI, input, store and platform code. None of these types holds
 * state or logic of its own; each is a plain value set or a signature. Several enums reserve -1
 * for a "none" entry, so the first real member lands on 0. Members after an explicit value count
 * upward from it.
 */
using UnityEngine;

public enum KEnumSimpleSpyLevelItem {
	None = -1,
	MemoryCard = 0,
	SuicidePoint = 1
};

public enum KEnumSimpleSpyScene {
	None = -1,
	Intro = 0,
	Mainmenu = 1,
	LevelScene = 2,
	InGame = 3,
	InGameFailed = 4,
	Restart = 5,
	Next = 6,
	End = 7
};

public enum KEnumLockButtonState {
	Normal = 0,
	Selected = 1,
	Locked = 2
};

public enum KEnumLevelButtonState {
	Active = 0,
	Locked = 1,
	ComingSoon = 2
};

public enum KEnumLevelStates {
	None = -1,
	Enter = 0,
	Pause = 1,
	Resume = 2,
	Restart = 3,
	Completed = 4,
	Failed = 5,
	Exit = 6
};

public enum KEnumLevelGameType {
	Defalut = 0,
	Bonus = 1
};

/// <summary>
/// Values are explicit from -1 to 7: K_NO is -1, the two wake conditions are 0 and 1, and the six
/// shoot conditions are 2 through 7.
/// </summary>
public enum KEnumWhenToTurretState {
    K_NO = -1,
    K_WAKE_IF_IN_RAGNE = 0,
    K_WAKE_IF_IN_RAGNE_AND_SEE_IT = 1,
    K_SHOOT_AFTER_WAITTIME = 2,
    K_SHOOT_IF_SEE_IT = 3,
    K_SHOOT_IF_IN_SHOOT_RANGE = 4,
    K_SHOOT_IF_IN_WAKE_RANGE = 5,
    K_SHOOT_IF_SEE_IT_AND_SHOOT_RANGE = 6,
    K_SHOOT_IF_SEE_IT_AND_WAKE_RANGE = 7
}

public enum KEnumIOType {
	K_IO,
	K_IO_BASE,
	K_IO_TEXT,
	K_IO_BINARY
};

public enum KEnumTimeScope {
	K_TODAY,
	K_WEEKLY,
	K_ALL_TIME
};

/// <summary>
/// None is -1, so by implicit numbering GameCeneter is 0, GooglePlayService 1 and GameCircle 2.
/// </summary>
public enum KEnumSocialProvider {
	None = -1,
	GameCeneter,
	GooglePlayService,
	GameCircle
};

public enum KEnumLevelSaveGameState {
	K_NONE = -1,
	K_LOCKED = 0,
	K_UNLOCKED = 1,
	K_PLAYING = 2,
	K_COMPLETED = 3
};


/// <summary>
/// A value type with four public floats, so each handler gets its own copy and changing it does not
/// touch the sender's.
/// </summary>
public struct KGUISwipeControlEvent {
	public float kDirectionX;
	public float kDirectionY;
	public float kSwipeDistance;
	public float kSwipeTime;
};

/// <summary>
/// Implicit values are Moved 0, Ended 1 and Began 2. These differ from UnityEngine.TouchPhase,
/// where Began is 0 and Moved is 1, so convert between the two by name rather than by casting.
/// </summary>
public enum KTouchPhase {
	Moved,
	Ended,
	Began
};

/// <summary>
/// Null is 0, the enum's default, so an unset field reads as no direction.
/// </summary>
public enum KEnumSwipeDirection {
	Null,
	Down,
	Up,
	Right,
	Left
};


/// <summary>
/// NONE comes last with value 4, so a default-initialised field is UP, not NONE.
/// </summary>
public enum RC_Direction {
	UP, 
	DOWN, 
	LEFT, 
	RIGHT,
	NONE
};

public enum TalreLorControllerType {
	K_DUMMY_CONTROLLER,
	K_GENERIC_JOYSTICK,
	K_GREEN_THROTTLE,
	K_OUYA_CONTROLLER
};

public enum KEnumTweenObject {
    K_TWEEN_BASE = 0,
    K_TWEEN_CAMERA,
    K_TWEEN_CAMERA_FADE
}

public enum KEnumLiftState {
    K_NONE = -1,
    K_TOP,
    K_BETWEEN,
    K_BOTTOM
};

public enum KEnumTurretState {
    K_NONE = -1,
    K_SLEEP,
    K_WAKE,
    K_IDLE,
    K_SHOOT,
    K_DESTROY
};

public enum KEnumIAPStoreItemType {
    K_NONE = -1,
    K_NON_CONSUMABLE,
    K_NON_CONSUMABLE_AND_UPGRADEABLE,
    K_UPGRADEABLE,
    K_CONSUMABLE
}

/// <summary>
/// Implementers act when given a RaycastCollider together with the RaycastCharacterController
/// involved; DoAction returns nothing.
/// </summary>
public interface KIPlatform {
	void DoAction(RaycastCollider collider, RaycastCharacterController character);
}

public enum KGUIMouseDirection {
    KGUI_MOUSE_HLEFT = 0,
    KGUI_MOUSE_HRIGHT,
    KGUI_MOUSE_VUP,
    KGUI_MOUSE_VDOWN
};

public enum KGuiPivotType {
    K_GUI_LEFT_TOP = 0,
    K_GUI_LEFT_CENTER,
    K_GUI_LEFT_BOTTOM,
    K_GUI_CENTER_TOP,
    K_GUI_CENTER,
    K_GUI_CENTER_BOTTOM,
    K_GUI_RIGHT_TOP,
    K_GUI_RIGHT_CENTER,
    K_GUI_RIGHT_BOTTOM
};

public enum KEnumPlatformCrationType {
	None = -1,
	Scale,
	Duplicate
};

public enum KEnumPlatformRuntime {
	K_UNKNOWN = -1,
	K_EDITOR_WINDOWS,
	K_EDITOR_OSX,
	K_WINDOWS_STANDALONE,
	K_WINDOWS_WEB, 
	K_OSX_STANDALONE,
	K_OSX_WEB,
	K_IPHONE,
	K_ANDROID    
};

public enum KEnumShootDirection {
	FORWARD,
	UP,
	DOWN
};

public enum KEnumShooterAnimationLayer {
	DEAFULT,
	INAIR,
	CROUCH,
	SHOOT,
	PUSH_PULL
};

/// <summary>
/// NONE is -1, NORMAL is 0 and the rest count up, so DEATH is 11.
/// </summary>
public enum KEnumShooterAnimationState {
	NONE = -1,
	NORMAL,
	CROUCH,
	CROUCH_ROLL,
	SHOOT_IDEL,
	SHOOT_RUN,
	SHOOT_INAIR,
	SHOOT_CROUCH,
	SHOOT_CROUCH_WALK,
	PUSH_IDLE,
	PUSH,
	PULL,
	DEATH
};

public enum KGUIType {
	KGUI_IMAGE =0,
	KGUI_BUTTON,
	KGUI_TOGGLE_BUTTON,
	KGUI_INPUT_BUTTON,
	KGUI_TEXT,
    KGUI_TEXT_BUTTON,
    KGUI_SCROLL,
    KGUI_SLIDER,
	KGUI_CONTAINER,
    KGUI_LIST,
    KGUI_LIST_ITEM,
    KGUI_BASE
};

public enum KGUIState {
	K_GUI_NORMAL =0,
	K_GUI_OVER,
	K_GUI_DOWN,
	K_GUI_DISABLED
};

public enum KGUIInputType {
	K_KEYBOARD_ONLy =0,
	K_KEYBOARD_MOUSE,
	K_MOUSE_ONLY,
	K_MOUSE_TOUCH,
	K_TOUCH_ONLY
};

public enum KGUIAlign {
	KGUI_LEFT =0,
	KGUI_RIGHT,
	KGUI_CENTER,
	KGUI_TOP,
	KGUI_BOTTOM
};

public enum KGUIQuadDirection {
	X_POSITIVE = 0,
	X_NEGATIVE, 
	Y_POSITIVE, 
	Y_NEGATIVE,
	Z_POSITIVE,
	Z_NEGATIVE
};

public enum KGUIAxis {
	KGUI_XY,
	KGUI_ZY,
	KGUI_ZX
};

public enum KTweenDirection {
	K_TWEEN_X =0,
	K_TWEEN_Y,
	K_TWEEN_Z
};

public enum KTweenTypes {
	K_EASE_NONE = 0,
	K_EASE_IN,
	K_EASE_OUT
};

/// <summary>
/// state and value are plain ints rather than enums, so their meaning is set by whoever raises the
/// callback, alongside the element and its KGUIType.
/// </summary>
public delegate void OnGUIElement(KGUIElement element, KGUIType type, int state, int value);
