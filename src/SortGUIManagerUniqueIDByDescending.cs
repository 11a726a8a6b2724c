/*
 * Orders KGUIManager instances by descending UniqueManagerId; ids 3 and 5 give 1, and equal ids
 * give 0.
 */
using System.Collections.Generic;

public class SortGUIManagerUniqueIDByDescending : IComparer<KGUIManager>
{
    public SortGUIManagerUniqueIDByDescending ()
    {
    }
	
	public int Compare( KGUIManager a, KGUIManager b ) {
		if (a.UniqueManagerId < b.UniqueManagerId) return 1;
		
		if (a.UniqueManagerId > b.UniqueManagerId) return -1;

		return 0;
	}
}
