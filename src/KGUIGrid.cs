using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// K grid and ruler abstract class.This class contains common fields for K grid and Ruler.
/// </summary>
[System.Serializable]
[AddComponentMenu("Calvarix SDK/Utility/Grid")]
public class KGridObject
{
	/// <summary>
	/// Field : The offset of the this grid.
	/// </summary>
	public Vector3 kOffset = Vector3.zero;
	/// <summary>
	/// Field : The color of the this grid.
	/// </summary>
	public Color kColor = Color.yellow;
}

/// <summary>
/// K grid.This class contains methods to prepare grid on scene.
/// </summary>
public class KGUIGrid : MonoBehaviour 
{

	/// <summary>
	/// Field : The transform referenced to this grid.if none provided it will use gameobject transform.
	/// </summary>
	public Transform KGridTransform;
	/// <summary>
	/// Field : The transform if KGridTransform is null.
	/// </summary>
	private Transform kThisTransform;
	/// <summary>
	/// Field : The width of the grid area.
	/// </summary>
	public float kWidthOfTheGridArea = 1f;
	/// <summary>
	/// Field : The height of the grid area.
	/// </summary>
	public float kHeightOfTheGridArea = 1f;
	/// <summary>
	/// Field : The each row grid ojects list.
	/// </summary>
	public List<KGridObject> kRowGridList = new List<KGridObject>();
	/// <summary>
	/// Field : The each column grid ojects list.
	/// </summary>
	public List<KGridObject> kColumnGridList = new List<KGridObject>();



	private void Awake()
	{
		// The SetX, SetY and SetZ methods move this transform even when KGridTransform is set, and
		// they need Awake to have run first.
		kThisTransform = this.transform;
	}

	/// <summary>
	/// This changes one world axis and keeps the other two.
	/// </summary>
	public void SetX(float x)
	{
		Vector3 pos = kThisTransform.position;
		pos.x = x;
		kThisTransform.position = pos;
	}
	public void SetY(float y)
	{
		Vector3 pos = kThisTransform.position;
		pos.y = y;
		kThisTransform.position = pos;
	}
	public void SetZ(float z)
	{
		Vector3 pos = kThisTransform.position;
		pos.z = z;
		kThisTransform.position = pos;
	}
	//Used to automatically draw grids.
	private void OnDrawGizmos()
	{
		//grid width and hegiht
		Vector3 gapsize = new Vector3(kWidthOfTheGridArea,kHeightOfTheGridArea,1f);
		// Half the size offsets the wire cube, so its corner sits at the origin instead of its
		// center.
		Vector3 gapsizeGizmoWire = new Vector3(kWidthOfTheGridArea/2f,kHeightOfTheGridArea/2f,0f);
		
		//position
		Vector3 position = KGridTransform != null?KGridTransform.position : this.transform.position;


		//draw gaps -Gizoms
		foreach(KGridObject obj in kRowGridList)
		{
			Gizmos.color = obj.kColor;
			Vector3 startPosition = position + obj.kOffset;
			Vector3 endPostion = position + gapsize;
			// Row lines are kept horizontal by pinning the end y to the row offset.
			endPostion.y = position.y + obj.kOffset.y;
			Gizmos.DrawLine(startPosition,endPostion);	
		}

		foreach(KGridObject obj in kColumnGridList)
		{
			Gizmos.color = obj.kColor;
			Vector3 startPosition = position + obj.kOffset;
			Vector3 endPostion = position + gapsize;
			// Column lines are kept vertical by pinning the end x to the column offset.
			endPostion.x = position.x + obj.kOffset.x;
			Gizmos.DrawLine(startPosition,endPostion);	
		}
		Gizmos.color = Color.green;
		Gizmos.DrawWireCube(position+gapsizeGizmoWire,gapsize);
	}
}
