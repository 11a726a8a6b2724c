/*
 * Camera trigger that toggles a level grid's Y each time any collider enters it. Odd entries shift
 * it by kVerticalShift, even entries set it back to 0.
 */
using UnityEngine;

public class KLevelCameraTrigger : MonoBehaviour 
{
	public KGUIGrid kLevelGrid;
	public float kVerticalShift;
	
	private bool kIsFirst = true;

	protected void OnTriggerEnter(Collider collider)
	{
		if(kLevelGrid != null)
		{
			// The toggle state is kept per trigger, so two separate triggers do not share it.
			if(kIsFirst)
			{
				kLevelGrid.SetY(kVerticalShift);
				kIsFirst = false;
			}
			else
			{
				kLevelGrid.SetY(0);
				kIsFirst = true;
			}
		}
	}
	
	protected void OnTriggerEnd(Collider collider)
	{
		
	}
	
	private void OnDrawGizmos()
	{
        Gizmos.color = Color.yellow;
        // Needs a Collider on this object to size the yellow wire box.
        Collider thisCollider = GetComponent<Collider>();
        Gizmos.DrawWireCube(transform.position, thisCollider.bounds.size);
	}
}
