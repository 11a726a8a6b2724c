/*
 * Moves a slider along its own local z in response to horizontal mouse or touch motion, and shows
 * one of four state objects by enabling only that object's renderer. InitElements fills the state
 * and renderer arrays, aligns the state objects with the slider and then picks normal or disabled;
 * before that, setState finds only null slots and does nothing. Each drag delta is scaled by
 * sensitivity and frame time, clamped to the limits, and mapped onto kSliderValueRange. That value
 * goes to KGUIEvents as both arguments of every callback.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISlider")]
public class KGUISlider : KGUIControlElement {
	
	
	/* Internal Properties/Variables */
	
	private float kHorizontalPosition;
	/// <summary>
	/// kHorizontalPosition is the tracked coordinate, taken from local z for the mouse and for
	/// touch.
	/// </summary>
	private bool  kIsDragenabled;
	private bool  kMouseDraggable;
	/// <summary>
	/// Pointer x from the previous frame, so Update works with per-frame deltas.
	/// </summary>
	private float kPreviousMousePosition;
	private float kTouchPosition;
	/// <summary>
	/// Last mapped value, which press and release callbacks send; it is 0 before any drag.
	/// </summary>
	private float kSliderValue;
	/// <summary>
	/// setState casts the state to int and uses it as the slot index, so slot i is shown when the
	/// state's integer value is i.
	/// </summary>
	private Transform[] kStates = new Transform[4];
	private Renderer[] kStatesRenderer = new Renderer[4];
	
	/// <summary>
	/// x is the value at the min limit and y the value at the max limit. For example, with range
	/// 0..100 and limits -0.1..0.1, local z 0 gives InverseLerp 0.5 and a value of 50.
	/// </summary>
	public Vector2 kSliderValueRange=new Vector2();
	public float kHorizontalMaxLimit = 0.1f;
	public float kHorizontalMinLimit = -0.1f;
	/// <summary>
	/// Both sensitivities multiply the pixel delta after it has been scaled by Time.deltaTime.
	/// </summary>
	public float kSliderTouchSensitivity;
	public float kSliderMouseSensitivity;
	public Transform kNormal;
	public Transform kOver;
	public Transform kDown;
	public Transform kDisable;
	
	
	public override void Init(){
		
		base.Init();
		
		kGuiType = KGUIType.KGUI_SLIDER;
		
		// Events come only from the root object; when none is there, every kEvent check skips the
		// callbacks.
		kEvent = transform.root.gameObject.GetComponent<KGUIEvents>();
	}

	public override void InitElements(){
		
		
		kIsDragenabled = false;
		kMouseDraggable= false;
		// Drags start from the current local z, which may lie outside the limits until the first
		// clamp.
		kHorizontalPosition = transform.localPosition.z;
		
		kStates[0] = kNormal;
		kStates[1] = kOver;
		kStates[2] = kDown;
		kStates[3] = kDisable;
		
		// All four state transforms are dereferenced here, so each must be assigned, even though
		// init and setState skip null slots.
		kStatesRenderer[0] = kStates[0].GetComponent<Renderer>();
		kStatesRenderer[1] = kStates[1].GetComponent<Renderer>();
		kStatesRenderer[2] = kStates[2].GetComponent<Renderer>();
		kStatesRenderer[3] = kStates[3].GetComponent<Renderer>();
	
		 
		// Runs before the first setState, so the state objects already sit at the slider's
		// position when they are shown.
		init();
		 
		if(kIsDiabled){
		
			setState(KGUIState.K_GUI_DISABLED);
			
		}else{
			
			setState(KGUIState.K_GUI_NORMAL);
			
		}
		
	}
	
	/// <summary>
	/// Copies the slider's local position to each state object, so they only line up if they share
	/// a parent.
	/// </summary>
	private void init(){
		
		for(int i=0;i<4;i++){
		
			if(kStates[i] != null){
				
				kStates[i].transform.localPosition = transform.localPosition;
			}
		}
	}
	
	/// <summary>
	/// Enables the renderer whose slot equals the state and disables the rest; a state with no
	/// matching slot hides all of them.
	/// </summary>
	private void setState(KGUIState state){
		
		int index = (int)state;
		
		for(int i=0;i<4;i++){
		
			if(kStates[i] != null){
			
				if(i == index){
				
					kStatesRenderer[i].enabled = true;
					
				}else{
					kStatesRenderer[i].enabled = false;
				}
			}
		}
	}
	
	private void Update(){
		
		if(kMouseDraggable){
				
			// For example, 10 px at deltaTime 0.02 with sensitivity 0.5 moves z by 0.1 before
			// clamping.
			float x = Input.mousePosition.x - kPreviousMousePosition;
			
			kHorizontalPosition = Mathf.Clamp(kHorizontalPosition + (x * Time.deltaTime) * kSliderMouseSensitivity, kHorizontalMinLimit, kHorizontalMaxLimit);
			
			Vector3 position = transform.localPosition;
			
			position.z = kHorizontalPosition;
			
			transform.localPosition = position;
			
			// Saved after the move so the next frame measures only new motion.
			kPreviousMousePosition = Input.mousePosition.x;
			
			// The value is recomputed only when listeners exist.
			if(kEvent){
					
				// kSliderValue maps the clamped position onto kSliderValueRange and is sent
				// in both arguments.
				kSliderValue = Mathf.Lerp(kSliderValueRange.x, kSliderValueRange.y, Mathf.InverseLerp(kHorizontalMinLimit, kHorizontalMaxLimit, kHorizontalPosition));
				kEvent.OnSliderChange(kId,kSliderValue,kSliderValue);
			}
		}
	}
	
	public void OnMouseDown(){
		// Disabled sliders ignore Unity's mouse messages, which need a collider on this object.
		if(kIsDiabled) return;
		OnMousePressed();
	}
	
	private void OnMouseUp(){
		if(kIsDiabled) return;
		OnMouseReleased();
	}
	
	public override void OnMouseEnter(){
		
	}
	
	public override void OnMouseMove(){
		
	}
	
	
	public override void OnMouseExit(){
		
	}
	
	public override void OnMousePressed(){
		
		setState(KGUIState.K_GUI_DOWN);
		
		kMouseDraggable = true;
		
		kIsPressed = true;
		
		// Seeds the previous x so the first Update sees a zero delta instead of a jump.
		kPreviousMousePosition = Input.mousePosition.x;
		
		if(kEvent){
		
			// Sends the value from the last drag, not one read from the current position.
			kEvent.OnSliderPressed(kId,kSliderValue,kSliderValue);
		}
	}
	
	public override void OnMouseReleased(){
		
		setState(KGUIState.K_GUI_NORMAL);
		
		kMouseDraggable = false;
		
		kIsPressed = false;
		
		if(kEvent){
		
			kEvent.OnSliderReleased(kId,kSliderValue,kSliderValue);
		}	
		
	}
	
	
	public override void onTouchBegan(Touch touch){
		
		setState(KGUIState.K_GUI_DOWN);
		
		// Unlike the mouse path, touch input does not check the disabled flag.
		kIsDragenabled = true;
		
		kIsPressed = true;
		
		// Touch tracks local z, as the mouse path does.
		kHorizontalPosition = transform.localPosition.z;
		
		if(kEvent){
			
			kEvent.OnSliderPressed(kId,kSliderValue,kSliderValue);
		}
	}
	
	public override void onTouchMoved(Touch touch){
		
		if(kIsDragenabled){
		
			// deltaPosition is the touch's movement since the last update, so no previous position
			// needs to be stored.
			float x = touch.deltaPosition.x;
			
			// Uses the touch's horizontal delta, so a horizontal swipe moves the slider within the
			// limits.
			kHorizontalPosition = Mathf.Clamp(kHorizontalPosition + (x * Time.deltaTime) * kSliderTouchSensitivity, kHorizontalMinLimit, kHorizontalMaxLimit);
			
			Vector3 position = transform.localPosition;
			
			position.z = kHorizontalPosition;
			
			transform.localPosition = position;
			
			if(kEvent){
					
				kSliderValue = Mathf.Lerp(kSliderValueRange.x, kSliderValueRange.y, Mathf.InverseLerp(kHorizontalMinLimit, kHorizontalMaxLimit, kHorizontalPosition));
				kEvent.OnSliderChange(kId,kSliderValue,kSliderValue);
			}
		}
	}
	
	
	/// <summary>
	/// isReleasedOutSide is not read, so a release inside or outside ends the drag the same way.
	/// </summary>
	public override void onTouchEnded(Touch touch, bool isReleasedOutSide){
		
		setState(KGUIState.K_GUI_NORMAL);
		
		kIsDragenabled = false;
		
		kIsPressed = false;
		
		if(kEvent){
		
			kEvent.OnSliderReleased(kId,kSliderValue,kSliderValue);
		}	
		
	}
}
