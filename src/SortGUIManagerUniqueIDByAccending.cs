/*
 * Orders KGUIManager instances by ascending UniqueManagerId; ids 3 and 5 give -1, and equal ids
 * give 0.
 */
using System.Collections.Generic;

public class SortGUIManagerUniqueIDByAccending : IComparer<KGUIManager>
{
    public SortGUIManagerUniqueIDByAccending ()
    {
    }
	
	public int Compare( KGUIManager a, KGUIManager b ) {
		if (a.UniqueManagerId > b.UniqueManagerId) return 1;
		
		if (a.UniqueManagerId < b.UniqueManagerId) return -1;
		
		return 0;
	}
}
