using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUISlider")]
public class KGUISimpleSlider : KGUIControlElement {
	
	
	/* Internal Properties/Variables */
	private bool kIsDraggable;
	private bool kMouseDraggable;
	private Vector3 kScaleOnCreate = Vector3.one;
	private Vector3 kPositionOnCreate = Vector3.zero;
	private KAudioManager kAudioManager;
	private KGUIManager kGUIManager;
	private Camera kGUICamera;
	private Vector3 kMouseWorldPosition = Vector3.zero,kTransformScreenPosition = Vector3.zero,kTransformOffset = Vector3.zero,kSliderValue = Vector3.zero;
	
	
	public KGUIAxis kGuiAxis = KGUIAxis.KGUI_XY;	
	public Rect kDraggableArea = new Rect();
	public Vector3 kScaleFactorOnNormal = Vector3.zero;
	public Vector3 kScaleFactorOnDown = Vector3.zero;
	public Vector3 kScaleFactorOnOver = Vector3.zero;
	public bool kResetOnRelease = false;
	public Transform kDisable = null;
	public Transform kButtonTransformToScale = null;
	public AudioClip kDownSound;
	public AudioClip kOverSound;
	public AudioClip kDisableSound;
	public bool IsResursivelyEnabled = false;
	
	
	/// <summary>
	/// Looks up events and the manager on the root object, so the slider must sit under a root
	/// carrying KGUIManager for the camera to be set.
	/// </summary>
	public override void Init(){

		base.Init();
		
		kGuiType = KGUIType.KGUI_SLIDER;
		
		kEvent = kTransform.root.gameObject.GetComponent<KGUIEvents>();
		
		kGUIManager = kTransform.root.gameObject.GetComponent<KGUIManager>();
		
		if(kGUIManager){
		
			kAudioManager = kGUIManager.kAudioManager;
			// Initializing the GUI Camera....
			kGUICamera = kGUIManager.GetGuiCamera();
			
		}
		
		// Both branches record the scale at creation, which SetState adds the per-state factors
		// to; a missing target falls back to this transform.
		if(kButtonTransformToScale == null){
			
			kButtonTransformToScale = kTransform;
			kScaleOnCreate = kButtonTransformToScale.localScale;
			
		}else{
		
			kScaleOnCreate = kButtonTransformToScale.localScale;
		
		}
		
		// The creation position is the origin of the draggable area and of the 0..1 value;
		// alignment and press with reset on release move it.
		kPositionOnCreate = kTransform.position;
		
	}

	public override void InitElements(){
		
		base.InitElements();
				
		kIsDraggable = false; 
	    kMouseDraggable = false;
		
		if(kButtonTransformToScale == null){
			
			kButtonTransformToScale = kTransform;
			
		}
		
		// Disabled sliders swap in the kDisable object and hide the scaled target; enabled ones do
		// the reverse only when kDisable is set.
		if(kIsDiabled){
			
			SetState(KGUIState.K_GUI_DISABLED);
			
		}else{
		
			SetState(KGUIState.K_GUI_NORMAL);
			
			if(IsResursivelyEnabled){
			
				if(kDisable != null){
					kDisable.gameObject.SetActiveRecursively(false);
					kButtonTransformToScale.gameObject.SetActiveRecursively(true);
				}
				
			}else{
			
				if(kDisable != null){
					kDisable.gameObject.active = false;;
					kButtonTransformToScale.gameObject.active = true;
				}
				
			}
		}
	}
	
	
	
	/// <summary>
	/// Scale factors are offsets added to the creation scale, not multipliers, so a zero factor
	/// leaves the scale as created.
	/// </summary>
	protected override void  SetState (KGUIState state){
		
		kGuiState = state;
		
		switch(state){
		
			case KGUIState.K_GUI_NORMAL:{
				
				kButtonTransformToScale.localScale = kScaleOnCreate+kScaleFactorOnNormal;
				
				break;
			}
			
			case KGUIState.K_GUI_OVER:{
				
				kButtonTransformToScale.localScale = kScaleOnCreate+kScaleFactorOnOver;
				break;
			}
			
			case KGUIState.K_GUI_DOWN:{
				
				kButtonTransformToScale.localScale = kScaleOnCreate+kScaleFactorOnDown;
				break;
			}

			case KGUIState.K_GUI_DISABLED:{
				
				if(IsResursivelyEnabled){
				
					if(kDisable != null){
						kDisable.gameObject.SetActiveRecursively(true);
					}
					
					kButtonTransformToScale.gameObject.SetActiveRecursively(false);
				}else{
				
					if(kDisable != null){
						kDisable.gameObject.active = true;;
					}
					
					kButtonTransformToScale.gameObject.active = false;
				}
				break;
			}
		}	
	}


	/// <summary>
	/// Inputs are clamped to 0..1, and each extent is clamped to at least 1, so with width 4 and x
	/// 0.5 the slider sits 2 units past the origin; the area's x and y offsets are ignored here.
	/// </summary>
	public void SetVaule(float x, float y){
	
		Vector3 sliderPosition = kTransform.position;
		
		
		// The first input maps to the plane's first axis and the second to its second axis; the
		// unused axis keeps its current position.
		if(kGuiAxis == KGUIAxis.KGUI_XY){
			
			kSliderValue.x = Mathf.Clamp(x,0f,1f);
			kSliderValue.y = Mathf.Clamp(y,0f,1f);
			
			sliderPosition.x = kSliderValue.x*Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width)+kPositionOnCreate.x;
			sliderPosition.y = kSliderValue.y*Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height)+kPositionOnCreate.y;
			
		}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
		
			kSliderValue.x = Mathf.Clamp(x,0f,1f);
			kSliderValue.z = Mathf.Clamp(y,0f,1f);
			
			sliderPosition.x = kSliderValue.x*Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width)+kPositionOnCreate.x;
			sliderPosition.z = kSliderValue.z*Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height)+kPositionOnCreate.z;
			
		}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
		
			kSliderValue.z = Mathf.Clamp(x,0f,1f);
			kSliderValue.y = Mathf.Clamp(y,0f,1f);
			
			sliderPosition.z = kSliderValue.z*Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width)+kPositionOnCreate.z;
			sliderPosition.y = kSliderValue.y*Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height)+kPositionOnCreate.y;
		
		}
		
		kTransform.position = sliderPosition;
		
	}
	
	/// <summary>
	/// Returns the two active components in the same order SetVaule takes them, so a round trip
	/// keeps the value.
	/// </summary>
	public Vector2 GetVaule(){
	
		Vector3 vaule = Vector3.zero;
		
		if(kGuiAxis == KGUIAxis.KGUI_XY){
		
			vaule.x = kSliderValue.x;
			vaule.y = kSliderValue.y;
		
		}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
		
			vaule.x = kSliderValue.x;
			vaule.y = kSliderValue.z;
			
		}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
		
			vaule.x = kSliderValue.z;
			vaule.y = kSliderValue.y;
			
		}
		
		return vaule;
		
	}
	
	/// <summary>
	/// The mobile path runs each frame and is empty, so touch dragging happens through touch
	/// callbacks; standalone and editor builds also run the mouse drag routine from here.
	/// </summary>
	private void Update(){
		
		OnMobileUpdate();
		
#if UNITY_STANDALONE || UNITY_EDITOR
		OnStandaloneUpdate();
#endif
		
	}
	
	
	private void OnStandaloneUpdate(){
		
		if(kMouseDraggable && kGUICamera != null){
			
			// Uses the depth captured at press, so the pointer is projected onto the plane the
			// slider was on when the press began.
			kMouseWorldPosition = kGUICamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,kTransformScreenPosition.z));
			
			Vector3 sliderPosition = kMouseWorldPosition+kTransformOffset;
			
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				// Clamps to the area placed relative to the creation position, e.g. origin x 10,
				// area x 0 and width 4 keeps x within 10..14.
				sliderPosition.x = Mathf.Clamp(sliderPosition.x, kDraggableArea.x+kPositionOnCreate.x, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.x);
				sliderPosition.y = Mathf.Clamp(sliderPosition.y, kDraggableArea.y+kPositionOnCreate.y, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.y);
				
				// Value is the distance from the origin over the extent, floored at 1 to avoid
				// division by zero; a nonzero area offset lets the value go past 0..1.
				kSliderValue.x = (sliderPosition.x-kPositionOnCreate.x)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.y = (sliderPosition.y-kPositionOnCreate.y)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				sliderPosition.x = Mathf.Clamp(sliderPosition.x, kDraggableArea.x+kPositionOnCreate.x, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.x);
				sliderPosition.z = Mathf.Clamp(sliderPosition.z, kDraggableArea.y+kPositionOnCreate.z, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.z);
				
				kSliderValue.x = (sliderPosition.x-kPositionOnCreate.x)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.z = (sliderPosition.z-kPositionOnCreate.z)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				sliderPosition.z = Mathf.Clamp(sliderPosition.z, kDraggableArea.x+kPositionOnCreate.z, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.z);
				sliderPosition.y = Mathf.Clamp(sliderPosition.y, kDraggableArea.y+kPositionOnCreate.y, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.y);
				
				kSliderValue.z = (sliderPosition.z-kPositionOnCreate.z)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.y = (sliderPosition.y-kPositionOnCreate.y)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}
			
			kTransform.position = sliderPosition;
			
			// Listeners get the pair in plane order, matching GetVaule.
			if(kEvent){
				
				if(kGuiAxis == KGUIAxis.KGUI_XY){
				
					kEvent.OnSliderChange(kId,kSliderValue.x,kSliderValue.y);
					
				}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
					kEvent.OnSliderChange(kId,kSliderValue.z,kSliderValue.y);
					
				}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
					kEvent.OnSliderChange(kId,kSliderValue.x,kSliderValue.z);
					
				}
			}
		}
	}
	
	private void OnMobileUpdate(){
		
	}

	/// <summary>
	/// Alignment moves the slider after Init, so the origin is re-read to keep the area attached to
	/// the aligned position.
	/// </summary>
	public override void OnGUIAlignFinished (KGUIAlign align)
	{
		kPositionOnCreate = kTransform.position;
	}

	/// <summary>
	/// Unity's mouse messages need a collider on this object to fire.
	/// </summary>
	public void OnMouseDown(){
		OnMousePressed();
	}
	
	private void OnMouseUp(){
		OnMouseReleased();
	}
	
	public override void OnMouseEnter(){
		
	}
	
	public override void OnMouseMove(){
		
	}
	
	
	public override void OnMouseExit(){
		
	}
	
	public override void OnMousePressed(){
		
		SetState(KGUIState.K_GUI_DOWN);
		
		kMouseDraggable = true;
		
		kIsPressed = true;
		
		// With reset on release, the current spot becomes the new origin at press, so each drag
		// starts from a value of zero.
		if(kResetOnRelease){
		
			kSliderValue = Vector3.zero;
			kPositionOnCreate = kTransform.position;
			
		}
		
		// Needs kGUICamera from Init; without a KGUIManager on the root this throws.
		kTransformScreenPosition = kGUICamera.WorldToScreenPoint(kTransform.position);
		
		kMouseWorldPosition = kGUICamera.ScreenToWorldPoint(new Vector3(Input.mousePosition.x,Input.mousePosition.y,kTransformScreenPosition.z));
		
		// The offset keeps the grab point under the pointer instead of snapping the slider's
		// center to it.
		kTransformOffset = kTransform.position - kMouseWorldPosition;
		
		if(kEvent){
		
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				kEvent.OnSliderPressed(kId,kSliderValue.x,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				kEvent.OnSliderPressed(kId,kSliderValue.z,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				kEvent.OnSliderPressed(kId,kSliderValue.x,kSliderValue.z);
				
			}
		}
	}
	
	/// <summary>
	/// Clears the drag flag used by the mouse path only; the touch drag flag stays as it was.
	/// </summary>
	public override void OnMouseReleased(){
		
		SetState(KGUIState.K_GUI_NORMAL);
		
		kMouseDraggable = false;
		
		kIsPressed = false;
		
		// Reset puts the slider back at the origin before listeners are told, so they receive a
		// zero value.
		if(kResetOnRelease){
			
			kSliderValue = Vector3.zero;
			kTransform.position = kPositionOnCreate;
		}
		
		
		if(kEvent){
		
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				kEvent.OnSliderReleased(kId,kSliderValue.x,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				kEvent.OnSliderReleased(kId,kSliderValue.z,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				kEvent.OnSliderReleased(kId,kSliderValue.x,kSliderValue.z);
				
			}
		}
	}
	
	
	/// <summary>
	/// Mirrors the mouse press but uses the touch position and sets the touch drag flag.
	/// </summary>
	public override void onTouchBegan(Touch touch){
		
		SetState(KGUIState.K_GUI_DOWN);
		
		kIsDraggable = true;
		
		kIsPressed = true;
		
		if(kResetOnRelease){
			
			kSliderValue = Vector3.zero;
			kPositionOnCreate = kTransform.position;
			
		}
		
		kTransformScreenPosition = kGUICamera.WorldToScreenPoint(kTransform.position);
		
		kMouseWorldPosition = kGUICamera.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,kTransformScreenPosition.z));
		
		kTransformOffset = kTransform.position - kMouseWorldPosition;
		
		if(kEvent){
		
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				kEvent.OnSliderPressed(kId,kSliderValue.x,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				kEvent.OnSliderPressed(kId,kSliderValue.z,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				kEvent.OnSliderPressed(kId,kSliderValue.x,kSliderValue.z);
				
			}
		}
	}
	
	/// <summary>
	/// Same clamping and value rules as the mouse drag, driven by the touch position.
	/// </summary>
	public override void onTouchMoved(Touch touch){
		
		
		if(kIsDraggable && kGUICamera != null){
			
			kMouseWorldPosition = kGUICamera.ScreenToWorldPoint(new Vector3(touch.position.x,touch.position.y,kTransformScreenPosition.z));
			
			Vector3 sliderPosition = kMouseWorldPosition+kTransformOffset;
			
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				sliderPosition.x = Mathf.Clamp(sliderPosition.x, kDraggableArea.x+kPositionOnCreate.x, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.x);
				sliderPosition.y = Mathf.Clamp(sliderPosition.y, kDraggableArea.y+kPositionOnCreate.y, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.y);
				
				kSliderValue.x = (sliderPosition.x-kPositionOnCreate.x)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.y = (sliderPosition.y-kPositionOnCreate.y)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				sliderPosition.x = Mathf.Clamp(sliderPosition.x, kDraggableArea.x+kPositionOnCreate.x, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.x);
				sliderPosition.z = Mathf.Clamp(sliderPosition.z, kDraggableArea.y+kPositionOnCreate.z, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.z);
				
				kSliderValue.x = (sliderPosition.x-kPositionOnCreate.x)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.z = (sliderPosition.z-kPositionOnCreate.z)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				sliderPosition.z = Mathf.Clamp(sliderPosition.z, kDraggableArea.x+kPositionOnCreate.z, kDraggableArea.width+kDraggableArea.x+kPositionOnCreate.z);
				sliderPosition.y = Mathf.Clamp(sliderPosition.y, kDraggableArea.y+kPositionOnCreate.y, kDraggableArea.height+kDraggableArea.y+kPositionOnCreate.y);
				
				kSliderValue.z = (sliderPosition.z-kPositionOnCreate.z)/Mathf.Clamp(kDraggableArea.width,1f,kDraggableArea.width);
				kSliderValue.y = (sliderPosition.y-kPositionOnCreate.y)/Mathf.Clamp(kDraggableArea.height,1f,kDraggableArea.height);
			
			}
			
			kTransform.position = sliderPosition;
			
			if(kEvent){
				
				if(kGuiAxis == KGUIAxis.KGUI_XY){
				
					kEvent.OnSliderChange(kId,kSliderValue.x,kSliderValue.y);
					
				}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
					kEvent.OnSliderChange(kId,kSliderValue.z,kSliderValue.y);
					
				}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
					kEvent.OnSliderChange(kId,kSliderValue.x,kSliderValue.z);
					
				}
			}
		}
	}
	
	
	/// <summary>
	/// Clears the touch drag flag, so later touch moves no longer drag the slider after this
	/// release.
	/// </summary>
	public override void onTouchEnded(Touch touch, bool isReleasedOutSide){
		
		SetState(KGUIState.K_GUI_NORMAL);
		
		kIsDraggable = false;
		
		kIsPressed = false;
		
		if(kResetOnRelease){
			
			kSliderValue = Vector3.zero;
			kTransform.position = kPositionOnCreate;
		}
		
		if(kEvent){
		
			if(kGuiAxis == KGUIAxis.KGUI_XY){
				
				kEvent.OnSliderReleased(kId,kSliderValue.x,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
				
				kEvent.OnSliderReleased(kId,kSliderValue.z,kSliderValue.y);
				
			}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
				
				kEvent.OnSliderReleased(kId,kSliderValue.x,kSliderValue.z);
				
			}
		}	
		
	}
	
	/// <summary>
	/// In play mode the box follows the stored origin; in the editor it follows the live transform,
	/// with its center offset by half the area and the flat axis at 1.
	/// </summary>
	public override void OnDrawGizmos(){
		
		base.OnDrawGizmos();
		
		Gizmos.color = Color.yellow;
		
		Vector3 position = (Application.isPlaying) ? kPositionOnCreate : transform.position;
		
		if(kGuiAxis == KGUIAxis.KGUI_XY){
			
			Vector3 position_1 = new Vector3(position.x+kDraggableArea.x+kDraggableArea.width/2f,position.y+kDraggableArea.y +kDraggableArea.height/2f,1f);
			Vector3 scale_1 = new Vector3(kDraggableArea.width,kDraggableArea.height,1f);
			Gizmos.DrawWireCube(position_1,scale_1);
		
		}else if(kGuiAxis == KGUIAxis.KGUI_ZY){
		
			Vector3 position_1 = new Vector3(1f,position.y+kDraggableArea.y+kDraggableArea.height/2f,position.z+kDraggableArea.x+kDraggableArea.width/2f);
			Vector3 scale_1 = new Vector3(1f,kDraggableArea.height,kDraggableArea.width);
			Gizmos.DrawWireCube(position_1,scale_1);
		
		}else if(kGuiAxis == KGUIAxis.KGUI_ZX){
		
			Vector3 position_1 = new Vector3(position.x+kDraggableArea.x+kDraggableArea.width/2f,1f,position.z+kDraggableArea.y+kDraggableArea.height/2f);
			Vector3 scale_1 = new Vector3(kDraggableArea.width,1f,kDraggableArea.height);
			Gizmos.DrawWireCube(position_1,scale_1);
		
		}
	}
}
