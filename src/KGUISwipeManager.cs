using UnityEngine;

/// <summary>
/// Holds swipe settings; Init runs from Start only when kInitOnStart is set.
/// </summary>
public class KGUISwipeManager : MonoBehaviour
{
	
	public bool kInitOnStart = true;
	public int kMaxValue = 1;
	public int kCurrentValue = 0;
	
	public float kSmoothValue = 0.0f;
	public float kPartWidth = 0f;
	
	public Rect kSwipeRegion = new Rect(0.0f, 0.0f, 100f, 100f);
	
	// Use this for initialization
	public virtual void Awake () 
	{
	
	}

	public virtual void Start () 
	{
		if(kInitOnStart)
		{
			Init();
		}
	}
	
	// Update is called once per frame
	public virtual void Update () 
	{
	
	}
	
	public void Init()
	{
		
	}

}
