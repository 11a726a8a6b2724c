/*
 * Abstract entity base whose subclasses must resize their beam through SetLength.
 */
using UnityEngine;

public abstract class KBaseBeamEntity : KEntity 
{	
	protected KBaseBeamEntity()
	{}
	
	public abstract void SetLength(float length);
}
