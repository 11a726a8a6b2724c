/*
 * A KGUISimpleButton whose Show and Hide do nothing.
 */
using UnityEngine;

public class KSelectButton : KGUISimpleButton
{	
	public void Show()
	{
	}

	public void Hide()
	{
	}
}
