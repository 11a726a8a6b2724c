/*
 * Shows a star rating by toggling renderers. A slot shows its filled star when its index is below
 * count, and shows its outline otherwise. With three slots, ShowStar(2) fills slots 0 and 1 and
 * outlines slot 2.
 */
using UnityEngine;

public class KGUIHudStar : MonoBehaviour
{
	public GameObject[] kStarGameObjects;
	
	public GameObject[] kStarOutLineGameObjects;
	
	public void Start()
	{
		ShowStar(0);
	}
	
	public void ShowStar(int count)
	{
		// The outline array is indexed by the star loop, so it needs at least as many entries as
		// kStarGameObjects.
		for (int i = 0; i < kStarGameObjects.Length; i ++)
		{
			if (i < count)
			{
				kStarGameObjects[i].GetComponent<Renderer>().enabled = true;
				kStarOutLineGameObjects[i].GetComponent<Renderer>().enabled = false;
			}
			else
			{
				kStarGameObjects[i].GetComponent<Renderer>().enabled = false;
				kStarOutLineGameObjects[i].GetComponent<Renderer>().enabled = true;
			}
		}
	}
}
