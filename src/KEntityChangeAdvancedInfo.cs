/*
 * Serializable group of one renderer with its black, green and red materials, editable in the
 * inspector as a nested field.
 */
using UnityEngine;

[System.Serializable]
public class KEntityChangeAdvancedInfo 
{
	public Renderer 	kEntityRenderer;
	public Material 	kBlackMaterial;
	public Material 	kGreenMaterial;
	public Material 	kRedMaterial;
}
