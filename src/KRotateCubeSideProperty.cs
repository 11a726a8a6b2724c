/*
 * Applies one side type to a cube side. The enum value indexes the collider-size, side-material
 * and glow-material arrays, so Red, which is 2, reads index 2 of each and needs at least three
 * entries. None and Green make the collider a platform, and Red makes it a trigger. None hides the
 * glow, while Green and Red only set its material without enabling it again.
 */
using System;
using UnityEngine;

[Serializable]
public class KRotateCubeSideProperty : MonoBehaviour
{
	public Renderer 		kRendererOfTheSide;
	public Renderer 		kRendererOfTheGlow;
	
	public BoxCollider 		kColliderOfTheCube;
	public Vector3[]		kSideOfTheColliderSize;
	
	public Material[] 		kCubeSideMaterials;
	public Material[] 		kCubleSideGlowMaterials;
	
	public void Init()
	{
	}
	
	public void Set(KRotateCube.CubeSide side, Material material = null)
	{
		// Without a collider nothing changes, not even the materials.
		if (kColliderOfTheCube != null)
		{
			// K_TOTAL matches no case and leaves the side unchanged.
			switch(side)
			{
			case KRotateCube.CubeSide.K_NONE:
			case KRotateCube.CubeSide.K_GREEN:
				kColliderOfTheCube.gameObject.layer = KLayer.K_PLATFORM;
				
				kColliderOfTheCube.size = kSideOfTheColliderSize[(int)side];
				
				if (kRendererOfTheSide)
				{
					kRendererOfTheSide.material = kCubeSideMaterials[(int)side];
				}
				
				if (kRendererOfTheGlow && side == KRotateCube.CubeSide.K_GREEN)
				{
					kRendererOfTheGlow.material = kCubleSideGlowMaterials[(int)side];
				}
				else if (kRendererOfTheGlow)
				{
					kRendererOfTheGlow.enabled = false;	
				}
			break;
			
			case KRotateCube.CubeSide.K_RED:
				kColliderOfTheCube.gameObject.layer = KLayer.K_TRIGGER;
				
				kColliderOfTheCube.size = kSideOfTheColliderSize[(int)side];
			
				if (kRendererOfTheSide)
				{
					kRendererOfTheSide.material = kCubeSideMaterials[(int)side];
				}
				
				if (kRendererOfTheGlow)
				{
					kRendererOfTheGlow.material = kCubleSideGlowMaterials[(int)side];
				}
			break;
			}
		}
	}
}
