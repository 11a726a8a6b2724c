/*
 * Fits a BoxCollider to the screen rect reported by the KGUIManager on the root object. Awake
 * resizes once, then disables the component unless kIsRunTimeUpdate is set, so LateUpdate only
 * resizes again in runtime-update mode.
 */
using UnityEngine;


public class KGUIColliderResizer : MonoBehaviour 
{
	private KGUIManager kGuiManager;
	private BoxCollider kCollider;
	public bool kIsRunTimeUpdate;
	public KGUIAlign kAlignCenter = KGUIAlign.KGUI_CENTER;
	
	// Use this for initialization
	void Awake ()
	{
		kCollider = this.GetComponent<BoxCollider>();
		kGuiManager = this.transform.root.gameObject.GetComponent<KGUIManager>();
		Resize();
		if(!kIsRunTimeUpdate){
			this.enabled = false;
		}
	}
	
	private void LateUpdate()
	{
		if(kIsRunTimeUpdate){
			Resize();
		}
	}
	
	private void Resize ()
	{
		if(kGuiManager!=null){
			
			Rect rect = kGuiManager.GetScreenRect();
			if(kCollider != null){
				Vector3 v = kCollider.size;
				v.y = rect.height*2f;
				v.z = rect.x*2f;
				kCollider.size = v;
				if(kAlignCenter == KGUIAlign.KGUI_TOP){
					Vector3 c = kCollider.center;
					// Shifting the centre down by half the height puts the top face at local y 0.
					// For example, a height of 10 gives a centre of -5, spanning -10 to 0.
					c.y = -kCollider.size.y/2f;
					kCollider.center = c;
				}
				if(kAlignCenter == KGUIAlign.KGUI_RIGHT){
					Vector3 c = kCollider.center;
					c.z = -(kCollider.size.z/2f);
					kCollider.center = c;
				}
			}
		}
	}
}
