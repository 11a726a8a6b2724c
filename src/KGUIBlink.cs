using UnityEngine;


/// <summary>
/// KGUI blick object.This is internal object for KGUIblink that contains all the meshrender found on element.
/// </summary>
public class KGUIBlickObject
{
	/// <summary>
	/// meshrenderer found for the matching state.
	/// </summary>
	private MeshRenderer[] kMeshRenderer;
}

/// <summary>
/// KGUI blink.This class defines blink effect for KGUI.This is very useful when attached with buttons,labels...etc
/// To enable this effect create an Child gameobject on a KGUI instance and attach this component for effect.
/// </summary>
public class KGUIBlink : MonoBehaviour 
{
	public float kSpeedOfBlink = 0.5f;
	
	/// <summary>
	/// The k state bound. of KState separated.
	/// </summary>
	private Transform[] kStateObjects;
	//kstateobjects to mesh renders
	private KGUIBlickObject[] kStateMeshRenderComponents;
	
	/// <summary>
	/// Raises the start event.This is used to get all the statebounds from the parent gameobjects.
	/// </summary>
	private void Start()
	{
		// If no KGUIElement is on this GameObject or a parent, the next line throws in Start.
		KGUIElement element = GetComponentInParent<KGUIElement>();
		//retreiving parent gameobjects.
		this.kStateObjects = element.GetStateObjects();
	}
	//runtime update
	private void KUpdate()
	{
	}
	//blinker effect
	private void Blink()
	{
	}
}
