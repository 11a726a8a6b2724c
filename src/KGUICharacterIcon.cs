/*
 * Character icon component exposing SetName and SetImage, which leave the icon unchanged.
 */
using UnityEngine;

public class KGUICharacterIcon : MonoBehaviour
{
	public void SetName(string name)
	{
		
	}
	
	public void SetImage()
	{
		
	}
}
