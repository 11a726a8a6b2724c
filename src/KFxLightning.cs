/*
 * Sizes a lightning beam to a length by moving its start and end markers, stretching the visual
 * along X, tiling its texture and widening its box collider. SetLength applies these rules at
 * runtime on the renderer's instanced material. OnDrawGizmosSelected applies the same rules with
 * kWidthOfTheField on the shared material whenever the object is selected. EnableEntity(false)
 * shows the beam and puts the collider on the Red layer, while EnableEntity(true) hides it and
 * moves the collider to the Dummy layer.
 */
using UnityEngine;

public class KFxLightning : KBaseBeamEntity
{
	/// <summary>
	/// Beam length used for the texture tiling at Start and for the gizmo-time layout.
	/// </summary>
	public float kWidthOfTheField = 1.0f;
	public float kWidthMultiplier = 1.0f;
	public float kOffset = 0.275f;
	
	public Transform kStartTransform;
	public Transform kEndTransform;
	
	public BoxCollider kColliderOfTheEntity;
	
	public Transform kLightningTransform;
	public Renderer kLigntningRenderer;
	
	public KFxLightning()
	{
	}
	
	public override void Awake()
	{
		base.Awake();
	}
	
	public override void Start()
	{
		base.Start();
		
		if(kLigntningRenderer != null)
		{
			kLigntningRenderer.material.SetTextureScale("_MainTex", new Vector3(kWidthOfTheField,kLigntningRenderer.material.mainTextureScale.y));
		}
	}
	
	public override void SetLength(float length)
	{
		// Zero or negative lengths leave every part unchanged.
		if(length <= 0)
		{
			return;
		}
		
		if(kStartTransform != null && kEndTransform != null)
		{
			Vector3 startPos = kStartTransform.localPosition;
			// Each marker sits length/2 + kOffset + (length-1)/2 from the centre: length 3 with
			// offset 0.275 gives 1.5 + 0.275 + 1 = 2.775, so start is at -2.775 and end at +2.775.
			startPos.x = -(length/2+kOffset+(length-1)*0.5f);
			kStartTransform.localPosition = startPos;
			
			Vector3 endPos = kEndTransform.localPosition;
			endPos.x = length/2+kOffset+(length-1)*0.5f;
			kEndTransform.localPosition = endPos;
		}
		
		if(kLightningTransform != null)
	    {
			kLightningTransform.localScale = new Vector3(kWidthMultiplier*length,1,1);
		}
		
		if(kLigntningRenderer != null)
		{
			kLigntningRenderer.material.SetTextureScale("_MainTex", new Vector3(length,kLigntningRenderer.material.mainTextureScale.y));
		}
		
		if(kColliderOfTheEntity != null)
		{
			// Collider X size is twice the length, so length 3 gives 6; the Y and Z sizes are
			// kept.
			kColliderOfTheEntity.size = new Vector3(2*length,kColliderOfTheEntity.size.y,kColliderOfTheEntity.size.z);
		}
	}
	
	public void OnDrawGizmosSelected()
	{
		if(kStartTransform != null && kEndTransform != null)
		{
			Vector3 startPos = kStartTransform.localPosition;
			startPos.x = -(kWidthOfTheField/2+kOffset+(kWidthOfTheField-1)*0.5f);
			kStartTransform.localPosition = startPos;
			
			Vector3 endPos = kEndTransform.localPosition;
			endPos.x = kWidthOfTheField/2+kOffset+(kWidthOfTheField-1)*0.5f;
			kEndTransform.localPosition = endPos;
		}
		
		if(kLightningTransform != null)
	    {
			kLightningTransform.localScale = new Vector3(kWidthMultiplier*kWidthOfTheField,1,1);
		}
		
		if(kLigntningRenderer != null)
		{
			// sharedMaterial changes the material asset, so every renderer using it gets the same
			// tiling.
			kLigntningRenderer.sharedMaterial.SetTextureScale("_MainTex", new Vector3(kWidthOfTheField,kLigntningRenderer.sharedMaterial.mainTextureScale.y));
		}
		
		if(kColliderOfTheEntity != null)
		{
			kColliderOfTheEntity.size = new Vector3(2*kWidthOfTheField,kColliderOfTheEntity.size.y,kColliderOfTheEntity.size.z);
		}
	}
	
	public override void EnableEntity(bool state)
	{
		if(state == false)
		{
			if(kLightningTransform != null)
			{
				kLightningTransform.gameObject.SetActiveRecursively(true);
			}
			
			if(kColliderOfTheEntity != null)
			{
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Red;
			}
		}
		else
		{
			if(kLightningTransform != null)
			{
				kLightningTransform.gameObject.SetActiveRecursively(false);
			}
			
			if(kColliderOfTheEntity != null)
			{
				kColliderOfTheEntity.gameObject.layer = KLayerManager.Dummy;
			}
		}
	}
}
