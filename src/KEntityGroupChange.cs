/*
 * Recolors a row or column of child KEntityChange platforms one at a time, in sorted position
 * order, on each timer enable. Awake collects and sorts the children and sets the current state to
 * kInitStateColor. Start applies that state to all of them, starts the timer and switches the
 * state to kWhatStateToChange. Each Enable(true) recolors the next platform; after the last one
 * the index wraps to zero and the target state flips back. The four comparers order platforms by x
 * or y, ascending or descending.
 */
using System;
using System.Collections;
using       System.Collections.Generic;
using UnityEngine;

public class SortEntityChangeByAccending : IComparer<KEntityChange>
{
	public int Compare(KEntityChange a, KEntityChange b)
    {
		// Equal coordinates return 0, and List.Sort is not stable, so platforms sharing an x can
		// come out in any order.
		if( a.transform.position.x > b.transform.position.x )
		{
			return 1;
		}
		else if( a.transform.position.x < b.transform.position.x )
		{
			return -1;
		}
		
		return 0;
    }
}

public class SortVerticalEntityChangeByAccending : IComparer<KEntityChange>
{
	public int Compare(KEntityChange a, KEntityChange b)
    {
		if( a.transform.position.y > b.transform.position.y )
		{
			return 1;
		}
		else if( a.transform.position.y < b.transform.position.y )
		{
			return -1;
		}
		
		return 0;
    }
}

public class SortEntityChangeByDescending : IComparer<KEntityChange>
{
	public int Compare(KEntityChange a, KEntityChange b)
    {
		if( a.transform.position.x < b.transform.position.x )
		{
			return 1;
		}
		else if( a.transform.position.x > b.transform.position.x )
		{
			return -1;
		}
		
		return 0;
    }
}

public class SortVerticalEntityChangeByDescending : IComparer<KEntityChange>
{
	public int Compare(KEntityChange a, KEntityChange b)
    {
		if( a.transform.position.y < b.transform.position.y )
		{
			return 1;
		}
		else if( a.transform.position.y > b.transform.position.y )
		{
			return -1;
		}
		
		return 0;
    }
}

public class KEntityGroupChange : KEntityTimer 
{
	public KEnumEntityChangeType kInitStateColor;
	public bool kIsHorizontal = true;
	/// <summary>
	/// When kIsHorizontal is false, this picks ascending y order (true) or descending y order
	/// (false).
	/// </summary>
	public bool kIsLeftToRight = true;
	public KEnumEntityChangeType kWhatStateToChange = KEnumEntityChangeType.Green;
	
	protected List<KEntityChange> kPlatformEntityList = new List<KEntityChange>();
	protected KEnumEntityChangeType kChangeState;
	/// <summary>
	/// Index of the next platform to recolor. It wraps to 0 after the last platform.
	/// </summary>
	protected int kEntityCount;
	
	public override void Awake ()
	{		
		base.Awake();
		
		GrabAndSort();
		
		kChangeState = kInitStateColor;
	}
	
	public override void Start ()
	{		
		InitState();
		
		base.Start();

		// Awake left kChangeState at kInitStateColor, so this always selects kWhatStateToChange
		// for the first timed change.
		kChangeState = kChangeState == kInitStateColor ? kWhatStateToChange : kInitStateColor;
	}

	public void GrabAndSort()
	{
		kPlatformEntityList.Clear();
		
		kPlatformEntityList.AddRange(GetComponentsInChildren<KEntityChange>());
		
		if (kIsHorizontal)
		{
			if (kIsLeftToRight)
			{
				kPlatformEntityList.Sort(new SortEntityChangeByAccending());
			}
			else
			{
				kPlatformEntityList.Sort(new SortEntityChangeByDescending());
			}
		}
		else
		{
			if (kIsLeftToRight)
			{
				kPlatformEntityList.Sort(new SortVerticalEntityChangeByAccending());
			}
			else
			{
				kPlatformEntityList.Sort(new SortVerticalEntityChangeByDescending());
			}
		}
	}
	
	protected override void Enable(bool state)
	{
		if ( state && kEntityCount >= 0 && kEntityCount < kPlatformEntityList.Count)
		{		
			kPlatformEntityList[kEntityCount].kEnitiyChangeType = kChangeState;
			kEntityCount++;
			// Example with three platforms, Red as the initial state and Green as the target:
			// three enables turn platforms 0, 1 and 2 Green. The index then wraps, and the next
			// three enables turn them Red again.
			if (kEntityCount >= kPlatformEntityList.Count)
			{
				kEntityCount = 0;
				kChangeState = kChangeState == kInitStateColor ? kWhatStateToChange : kInitStateColor;
			}
		}
		else
		{
			
		}
		
		base.Enable(state);
	}
	
	protected virtual void InitState()
	{
		bool behaveAsWallOnGreen = false;
		
		if (!kIsHorizontal)
			behaveAsWallOnGreen = true;
		
		// Children start enabled unless the initial state is Red.
		bool state = kChangeState == KEnumEntityChangeType.Red ? false : true;
		
		for (int i = 0; i < kPlatformEntityList.Count; ++i)
		{
			kPlatformEntityList[i].kBehaveAsWallOnGreen = behaveAsWallOnGreen;
			kPlatformEntityList[i].kEnabled = state;
			kPlatformEntityList[i].kEnitiyChangeType = kChangeState;
		}
	}
}
