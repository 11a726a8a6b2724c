using UnityEngine;

//Defies the Navigation Option
public abstract class KGUIBaseNavigatorItem : MonoBehaviour {
	
	/// <summary>
	/// Does nothing by default. Subclasses show their selected state here.
	/// </summary>
	public virtual void Select (bool state) {
		
	}
}
