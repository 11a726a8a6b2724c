using UnityEngine;

public abstract class KGUIElement : MonoBehaviour 
{ 
	
	// enum informations unique ID/NAME status and  aligns
	
	public int kId = -1;
	public string kName = "KGuiElement";
	
	public KGUIAlign kGuiAlign = KGUIAlign.KGUI_CENTER;
    public KGUIType kGuiType = KGUIType.KGUI_BASE;
	
	[HideInInspector]
	public Transform kTransform;
	protected KGUIEvents kEvent;
	protected KGUIElementEvent kElementEvent;
	
	public bool kIsDiabled;
	public bool kIsPressed;
	public bool kIsFocused;
	protected bool kIsStateDown;
	protected bool kIsStateUp;
	
	// automatic align (when new resolution are set)
	public bool kAutoAlign = true;
	public float kAspect = 1.33333f;
	
	public Bounds kBoundOfTheElement = new Bounds(Vector3.zero, Vector3.one);
	
	
	public virtual void Awake()
	{	
	}
	
	// called at initialization of each element
	public virtual void Init()
	{
		// Set before InitElements so overrides can use it.
		kTransform = transform;
		kElementEvent = this.GetComponent<KGUIElementEvent>();
		
		InitElements();
	}
	
	// called at initialization of each element
	public virtual void InitElements()
	{
		// require to avoid lot of bugs
		if(kTransform == null)
		{
			// Covers subclasses calling InitElements without going through Init.
			kTransform = transform;
		}	
	}
	
	public virtual void OnPostUpdate()
	{
		// Down and up flags last only until this runs, so IsDown and IsUp are true for one frame;
		// readers must run before this.
		if(kIsStateDown)
		{
			kIsStateDown = false;
		}
		if(kIsStateUp)
		{
			kIsStateUp = false;
		}
	}
	
	// association with GUI Manager
	public virtual void OnManagerFocus(bool state)
	{
	}
	
	// qd on vient de finir le calcul d'aligne
	// par exemple un menu position relative qui doit renormaliser ses elements
	public virtual void OnGUIAlignFinished(KGUIAlign align)
	{
		
	}
	
	// called when mouse is over and camera contains this element
	public virtual void OnMouseEnter()
	{
	}
	
	// called when mouse is over
	public virtual void OnMouseMove()
	{
	}
	
	// called  when mouse is over in but the camera doesn't contains this element
	// this method allow you to hide a element like popup
	public virtual void OnMouseExit()
	{
	}
	
	// called by KGUIManager when mouse is pressed and over this element
	public virtual void OnMousePressed()
	{
		kIsStateDown = true;
	}
	
	// called by KGUIManager when mouse is Releassed and over this element
	public virtual void OnMouseReleased()
	{
		kIsStateUp = true;
	}
	
	// called by KGUIManager when mouse is Releassed outside
	// any element and it's attached camera
	public virtual void OnMouseReleased(bool isReleasedOutSide)
	{
		kIsStateUp = true;
	}
	
	public virtual void Release()
	{
	}
	
	// called by KGUIManager when mouse is pressed and over this element
	public virtual void onTouchBegan(Touch touch)
	{
		kIsStateDown = true;
	}
	
	// called by KGUIManager when mouse is pressed and over this element
	public virtual void onTouchMoved(Touch touch)
	{
	}
		
	// called by KGUIManager when mouse is pressed and over this element
	public virtual void onTouchStay(Touch touch)
	{
	}
	
	// called by KGUIManager when mouse is Releassed and over this element
	public virtual void onTouchEnded(Touch touch, bool isReleasedOutSide)
	{
		kIsStateUp = true;
	}
	
	// gui entry point (alpha state)
	public virtual void OnGuiEnter()
	{
	}
	
	// gui exit (not fading)
	public virtual void OnGuiExit()
	{
	}
	
	// gui Input press
	public virtual void OnGuiPressed()
	{
	}
	
	// gui Input exit
	public virtual void OnGuiReleased()
	{
	}
	
	// called when button or key directional is pressed / released from controller/keyboard
	public virtual void OnGuiNavigationEvent(int button, bool state)
	{
		
	}
	
	// return all gui elements to manage -> generaly sprites
	public virtual Transform[] GetStateObjects()
	{
		// Default has no state objects; callers must handle null.
		return null;
	}
	
	// on recupere box bound subdivise par deux,
    // on calcule le cote qui nous interresse qu'on ajoute au centre
    public virtual Bounds GetBoundInWorldSpace()
    {
        // Size is halved, so the returned size equals the stored extents; localScale is not
        // applied. Needs kTransform, which Init sets. Example: size (2,2,0) at position (5,0,0)
        // gives center (5,0,0), size (1,1,0).
        Bounds b = kBoundOfTheElement;
        b.size = kBoundOfTheElement.size / 2;
        b.center += kTransform.position;

        return b;
    }
	
	#region GUI Global Manager
	public virtual bool IsPressed()
	{
		// kIsPressed is never set in this class; subclasses or other code must set it.
		return kIsPressed;
	}
	public virtual bool IsDown()
	{
        return kIsStateDown;
	}
	public virtual bool IsUp()
	{
        return kIsStateUp;
	}
    public virtual void Hide()
    {
        gameObject.SetActive(false);
    }
    public virtual void UnHide()
    {
        gameObject.SetActive(true);
    }

	#endregion
	
	public virtual void OnDrawGizmos()
	{
		// DrawWireCube takes a full size, so extents scaled by localScale are drawn as the box
		// size. Example: size (2,2,0), scale (3,1,1) draws a (3,1,0) box. Uses transform directly,
		// so it works before Init has run.
		Vector3 _extents = new Vector3(kBoundOfTheElement.extents.x * transform.localScale.x,
		                              kBoundOfTheElement.extents.y * transform.localScale.y,
		                              kBoundOfTheElement.extents.z * transform.localScale.z);
		
		Gizmos.DrawWireCube(transform.position + kBoundOfTheElement.center, _extents);

		
	}
	
		
	
}
