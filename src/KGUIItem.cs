using UnityEngine;

/// <summary>
/// This is the basic class for all KGUIItems. 
/// </summary>
public class KGUIItem : KGUIElement {
	public KGUIAxis  			kAxisOfGUI;													//The Axis of the GUI Element.
	public float 				kItemWidth 					= 20.0f;					//The Item Width -> In GUI space.
	public float 				kItemHeight					= 20.0f;					//The Item Height -> In GUI Space.
	
	
	/// <summary>
	/// Function return Gui Element width and height.
	/// </summary>
	/// <returns>
	/// The item rect.
	/// </returns>
	public virtual Rect GetItemRect () {
		// The rect is in GUI units, with origin 0,0.
		return new Rect(0, 0, kItemWidth, kItemHeight);
	}
	
	public override Bounds GetBoundInWorldSpace () {
		Bounds bound 		= kBoundOfTheElement;
		
		// Extents start at a full width and height in local units. Halving the size then leaves
		// extents of half the item, so the box spans exactly one item around the element's centre.
		bound.extents 		= new Vector3(kItemWidth / 76.8f, kItemHeight / 76.8f, 1);
		bound.size 			/= 2.0f;
		bound.center 		+= kTransform.position;
		
		return bound;
	}
	
	/// <summary>
	/// Function will show and draw the Item. Using for editor debugging.
	/// </summary>
	public override void OnDrawGizmos () {
		// Draws the item's outline, going right or forward and down from its pivot, for the plane
		// it lies in.
		switch (kAxisOfGUI) {
			case KGUIAxis.KGUI_XY:
				Gizmos.color			= Color.yellow;
				
				Vector3 gizmoStart 		= Vector3.zero;
				Vector3 gizmoEnd 		= Vector3.zero;
				
				gizmoStart.z			= transform.position.z;
				gizmoStart.y			= transform.position.y + kBoundOfTheElement.center.y;
				gizmoStart.x			= transform.position.x + kBoundOfTheElement.center.x;
				
				gizmoEnd.x				= transform.position.x + kBoundOfTheElement.center.x + 
															(kItemWidth / 76.8f);
				gizmoEnd.y				= transform.position.y + kBoundOfTheElement.center.y - 
															(kItemHeight / 76.8f);
				gizmoEnd.z				= transform.position.z;
				
				Gizmos.DrawRay(gizmoStart, Vector3.right * kItemWidth / 76.8f);
				Gizmos.DrawRay(gizmoStart, Vector3.down * kItemHeight / 76.8f);
				Gizmos.DrawRay(gizmoStart + ((Vector3.down * kItemHeight / 76.8f)), 
									Vector3.right * kItemWidth / 76.8f);				
				
				Gizmos.DrawRay(gizmoEnd, (-Vector3.down) * kItemHeight / 76.8f);
				break;
			case KGUIAxis.KGUI_ZY:
				Gizmos.color 	= Color.yellow;
				
				Vector3 gizmoStart1 						= Vector3.zero;
				Vector3 gizmoEnd1 							= Vector3.zero;
				
				gizmoStart1.z								= transform.position.z;
				gizmoStart1.y								= transform.position.y;
				gizmoStart1.x								= transform.position.x;
				
				gizmoEnd1.z									= transform.position.z + (kItemWidth / 76.8f);
				gizmoEnd1.y									= transform.position.y - (kItemHeight / 76.8f);
				gizmoEnd1.x									= transform.position.x;
				
				Gizmos.DrawIcon(gizmoStart1, gameObject.name);
				Gizmos.DrawRay(gizmoStart1, Vector3.forward * kItemWidth / 76.8f);
				Gizmos.DrawRay(gizmoStart1, Vector3.down * kItemHeight / 76.8f);
				Gizmos.DrawRay(gizmoStart1 + ((Vector3.down * kItemHeight / 76.8f)), 
									Vector3.forward * kItemWidth / 76.8f);				
				
				Gizmos.DrawRay(gizmoEnd1, (-Vector3.down) * kItemHeight / 76.8f);
				break;
		}
	}
}
