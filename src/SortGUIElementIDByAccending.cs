/*
 * Orders elements by kId, smallest first; equal IDs compare as 0.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class SortGUIElementIDByAccending : IComparer<KGUIElement>
{
	public int Compare(KGUIElement a, KGUIElement b)
	{
		if(a.kId > b.kId)
		{
			return 1;
		}
		else if(a.kId < b.kId)
		{
			return -1;
		}
		return 0;
	}
}
