/*
 * Debug aim line for a gun on the same object. Each frame it casts the gun's barrel ray against a
 * layer mask. On a hit, a three-point line runs from gun point A to the hit, then two units along
 * the reflected direction.
 */
using UnityEngine;

public class KGunRayRenderer : MonoBehaviour 
{
	public LayerMask kLayerMaskOfTheRay;
	
	protected KBaseGun kGunComponent;
	protected LineRenderer kRayLineRenderComponent;
		
	protected void Start () 
	{
		kGunComponent = GetComponent<KBaseGun>();
		kRayLineRenderComponent = GetComponent<LineRenderer>();
		
		// Only this component is removed, and the vertex count line below still runs on this
		// frame.
		if(kGunComponent == null)
			Destroy(this);
			
		kRayLineRenderComponent.SetVertexCount(3);
	}

	protected void Update () 
	{
		if(kGunComponent != null)
		{
			RaycastHit hiteInfo;
			// Uses an unlimited distance but only the layers in kLayerMaskOfTheRay; on a miss, the
			// line keeps its last positions.
			if(Physics.Raycast(kGunComponent.kGunPointA.position, kGunComponent.GunRay().normalized * (int)kGunComponent.kDirectionOfTheBarrel, out hiteInfo, float.PositiveInfinity, kLayerMaskOfTheRay))
			{
				Vector3 hitPoint = hiteInfo.point;
				Vector3 hitDirection = hitPoint - kGunComponent.kGunPointA.position;		
				// Mirrors the incoming direction about the surface normal at the hit point.
				Vector3 reflectedVector = Vector3.Reflect(hitDirection, hiteInfo.normal);
				Ray reflectedRay = new Ray(hitPoint, reflectedVector);
								
				kRayLineRenderComponent.SetPosition(0, kGunComponent.kGunPointA.position);
				kRayLineRenderComponent.SetPosition(1, reflectedRay.origin);
				// Ray normalises its direction, so GetPoint(2) is exactly two units past the hit,
				// whatever the incoming distance.
				kRayLineRenderComponent.SetPosition(2, reflectedRay.GetPoint(2));
			}
		}
	}
}
