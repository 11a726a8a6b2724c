using UnityEngine;

/*
 * this is a variant of KGUI3StateToggleEvent for KGUISimpleLockButton
 */
public sealed class KGUICharacterToggleEvent : KGUI3StateToggleEvent
{
	/// <summary>
	/// Runs base Start first and then sets kElement to the lock button on this object.
	/// </summary>
	public override void Start()
	{
		base.Start();
		kElement = GetComponent<KGUISimpleLockButton>();
	}
	
	public override void OnElementReleased ()
	{
		base.OnElementReleased ();
	}
}
