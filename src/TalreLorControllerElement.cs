using UnityEngine;

/// <summary>
/// K game controller element.  This script controls a gui/object/game element
/// i.e. shows and hides or can be enbled and disabled when the controller is connected
/// 
/// When the controller is disconnected the gui is hidden and elements are disabled.
/// 
/// In other cases you might want to show a touch enabled gui if the controller is not connected
/// and then when it is show the arrow keys or analog stick indicator
/// </summary>
public class TalreLorControllerElement : KBaseGameControllerElement {
	/// <summary>
	/// Handle enabling/disabling your gui/elements/game here
	/// can use setactiverecussively for child game objects
	/// </summary>
	/// <param name='state'>
	/// State true means the element is enabled
	/// </param>
	public override void OnElementEnable(bool state) {
		gameObject.SetActiveRecursively(state);
	}
}
