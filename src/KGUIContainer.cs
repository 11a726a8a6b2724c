/*
 * Places a container at the left, right or centre of the view, using the root KGUIManager's GUI
 * direction and its camera width in world units. Init caches that manager, and InitElements
 * records the starting local position. Each Update rewrites one axis of that stored copy. Unless
 * kIsRuntimeUpdate is set, the first Update also sends OnGUIAlignFinished to every KGUIElement
 * beneath the container and then disables this component, so alignment runs only once. The mouse
 * handlers are empty.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/GUI Elements/KGUIContainer")]
public class KGUIContainer : KGUIElement
{
	public bool kIsRuntimeUpdate = false;
	
	KGUIManager kGuiManager = null;
	
	public bool kIsDrawContainer = false;
	public Color kGizmoColor = Color.yellow;
	
	public override void Init()
	{
		base.Init();
		base.Awake();
		
		kGuiType = KGUIType.KGUI_CONTAINER;
		
		kGuiManager = kTransform.root.gameObject.GetComponent<KGUIManager>();
	}
	
	Vector3 kPosition = Vector3.zero;
	Vector3 _kPosition = Vector3.zero;
	public override void InitElements()
	{
		// _kPosition keeps the axes that alignment does not touch, so each update overwrites only
		// one coordinate.
		kPosition = kTransform.localPosition;
		_kPosition = kPosition;
	}
	
	void PostAlignEvents()
	{
		// GetComponentsInChildren also returns this object's own KGUIElement, so the container
		// receives the event as well. Every element gets KGUI_LEFT, whatever its own alignment.
		KGUIElement[] paUiElements = GetComponentsInChildren<KGUIElement>();
		for(int i=0; i<paUiElements.Length; i++)
		{
			if(paUiElements[i] != null)
			{
				paUiElements[i].OnGUIAlignFinished(KGUIAlign.KGUI_LEFT);
			}
		}
	}
	
	void Update()
	{
		UpdateAlign();
		if(!kIsRuntimeUpdate)
		{
			PostAlignEvents();
			enabled = false;
		}
	}
	
	void UpdateAlign()
	{
		// kGuiManager is read here without a check, so with kAutoAlign on, the root object must
		// carry a KGUIManager.
		if(kAutoAlign)
		{
			kAspect = (float)(Screen.width) / (float)(Screen.height);
			if(kGuiAlign == KGUIAlign.KGUI_LEFT)
			{
				// The GUI direction decides which axis is moved: z for X-facing GUIs, y for
				// Y-facing and x for Z-facing. Example: with kCameraWidthInWorldUnit at 10 on a
				// Z-facing GUI, left sets local x to -5, right sets it to 5 and centre sets it to
				// 0.
				if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_POSITIVE 
				   || kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_NEGATIVE)
				{
					_kPosition.z = -(kGuiManager.kCameraWidthInWorldUnit/2.0f);
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_NEGATIVE)
				{
					_kPosition.y = -(kGuiManager.kCameraWidthInWorldUnit/2.0f);
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_NEGATIVE)
				{
					_kPosition.x = -(kGuiManager.kCameraWidthInWorldUnit/2.0f);
				}
			}
			else if(kGuiAlign == KGUIAlign.KGUI_RIGHT)
			{
				if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_POSITIVE 
				   || kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_NEGATIVE)
				{
					_kPosition.z = kGuiManager.kCameraWidthInWorldUnit/2.0f;
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_NEGATIVE)
				{
					_kPosition.y = kGuiManager.kCameraWidthInWorldUnit/2.0f;
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_NEGATIVE)
				{
					_kPosition.x = kGuiManager.kCameraWidthInWorldUnit/2.0f;
				}
			}
			else if(kGuiAlign == KGUIAlign.KGUI_CENTER)
			{
				if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_POSITIVE 
				   || kGuiManager.kDirectionOfGui == KGUIQuadDirection.X_NEGATIVE)
				{
					_kPosition.z = 0;
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Y_NEGATIVE)
				{
					_kPosition.y = 0;
				}
				else if(kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_POSITIVE 
				        || kGuiManager.kDirectionOfGui == KGUIQuadDirection.Z_NEGATIVE)
				{
					_kPosition.x = 0;
				}
			}
			
			kTransform.localPosition = _kPosition;
		}
	}
	
	
	public override void OnMouseEnter()
	{

	}
	
	public override void OnMouseMove()
	{
		
	}
	
	public override void OnMouseExit()
	{
		
	}
	
	public override void OnMousePressed()
	{
		
	}
	
	public override void OnMouseReleased()
	{
		
	}
	
	void OnDrawGizmos()
	{
		if(kIsDrawContainer)
		{
			Gizmos.color = kGizmoColor;
			// When kIsDrawContainer is set, draws four 25-unit editor rays from the container
			// along the y and z axes.
			Gizmos.DrawRay(transform.position, Vector3.down * 25.0f);
			Gizmos.DrawRay(transform.position, Vector3.forward * 25.0f);
			Gizmos.DrawRay(transform.position, Vector3.up * 25.0f);
			Gizmos.DrawRay(transform.position, Vector3.back * 25.0f);
		}
	}
}
