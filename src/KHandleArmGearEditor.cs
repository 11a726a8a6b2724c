/*
 * Lays out a handle-arm assembly along local X each time the object is selected in the editor. The
 * head is placed kLengthOfTheHandleArmGear beyond kHandleHeadEnd, with arm A aligned to the head
 * and arm B to the head end. The body's x is then set to half the gap between head and head end,
 * and it is stretched to fill it. Finally the middle strip is aligned with the body.
 */
using UnityEngine;

public class KHandleArmGearEditor : MonoBehaviour
{
	public float kLengthOfTheHandleArmGear = 1;
	
	public float kWidthOfTheHandleHead = 1;
	public float kWidthOfTheHandleBody = 1;
	
	public Transform kArmEntityA;
	public Transform kArmEntityB;
	public Transform kHandleHead;
	public Transform kHandleHeadEnd;
	public Transform kHandleBody;
	public Transform kHandleMiddleStrip;
	
	public KHandleArmGearEditor()
	{
	}
	
	public void OnDrawGizmosSelected()
	{
		if(kHandleHead!=null && kHandleHeadEnd!=null)
		{
			Vector3 newPos = kHandleHeadEnd.transform.localPosition;
			newPos.x += kLengthOfTheHandleArmGear;
			kHandleHead.transform.localPosition = newPos;
			
			if(kArmEntityA!=null)
			{
				Vector3 versionA = kArmEntityA.transform.localPosition;
				versionA.x = kHandleHead.transform.localPosition.x;
				kArmEntityA.transform.localPosition = versionA;
			}
			
			if(kArmEntityB!=null)
			{
				Vector3 versionB = kArmEntityB.transform.localPosition;
				versionB.x = kHandleHeadEnd.transform.localPosition.x;
				kArmEntityB.transform.localPosition = versionB;
			}
		}
		
		if(kHandleBody!=null)
		{
			Vector3 newScale = kHandleBody.transform.localPosition;		
			// Body Y scale is the gap minus half the head width, in units of body width: head end
			// at 0, length 2, head width 1 and body width 1 give a distance of 2, a scale of 1.5
			// and a body x of 1.
			float distance = Mathf.Abs(kHandleHeadEnd.transform.localPosition.x - kHandleHead.transform.localPosition.x);
			float newScaleLength = (distance - kWidthOfTheHandleHead/2)/kWidthOfTheHandleBody;
			newScale.x = (distance)/2;
			kHandleBody.transform.localPosition = newScale;
			
			// Zero or negative results leave the body's scale unchanged.
			if(newScaleLength > 0)
			{
				Vector3 localScale = kHandleBody.localScale;
				kHandleBody.localScale = new Vector3(localScale.x,newScaleLength,localScale.z);
			}
		}
		
		if(kHandleMiddleStrip!=null && kHandleBody!=null)
		{
			Vector3 newMiddlePos = kHandleMiddleStrip.transform.localPosition;
			newMiddlePos.x = kHandleBody.transform.localPosition.x;
			kHandleMiddleStrip.transform.localPosition = newMiddlePos;
		}
	}
}
