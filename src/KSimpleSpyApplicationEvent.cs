/*
 * Adds nothing to KDefaultApplicationEvent; all of its behaviour is inherited.
 */
using UnityEngine;

public sealed class KSimpleSpyApplicationEvent : KDefaultApplicationEvent 
{
	
}
