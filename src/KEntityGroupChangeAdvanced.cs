/*
 * Two group controllers for child platforms sorted by position. KEntityGroupChangeAdvanced records
 * each KEntityChange child's starting type in Start. On every timer enable it shifts all types one
 * place along the sorted order, and the last type wraps to the first. KEntityGroupPlatformChange
 * drives KEntityChangeAdvanced children the way KEntityGroupChange does: it recolors one platform
 * per enable and flips between kInitStateColor and kWhatStateToChange after each full pass, using
 * the four KEntityChangeAdvanced comparers here.
 */
using System;
using System.Collections;
using       System.Collections.Generic;
using UnityEngine;

public class KEntityGroupChangeAdvanced : KEntityTimer 
{
	public bool kIsHorizontal = true;
	public bool kIsLeftToRight = true;
	
	protected List<KEntityChange> kPlatformEntityList = new List<KEntityChange>();
	/// <summary>
	/// Runs parallel to kPlatformEntityList: entry i is the type last recorded for platform i.
	/// InitState fills it and each rotation refreshes it.
	/// </summary>
	protected List<KEnumEntityChangeType> kPlatformEntityListChangeType = new List<KEnumEntityChangeType>();
	
	public override void Awake ()
	{		
		base.Awake();
		GrabAndSort();
	}
	
	public override void Start ()
	{		
		base.Start();
		// InitState runs after base.Start and is the only place that fills the type list.
		InitState();
	}

	public void GrabAndSort()
	{
		kPlatformEntityList.Clear();
		// Emptied together with the platform list. Enable(true) indexes the type list by platform
		// position, so InitState must run again before the next Enable(true).
		kPlatformEntityListChangeType.Clear();
		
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
		if ( state )
		{
			for (int i = 0; i < kPlatformEntityList.Count; ++i)
			{
				int indexNext = i + 1;
				if (indexNext >= kPlatformEntityList.Count)
				{
					indexNext = 0;
				}
				
				// The source is the recorded list rather than the platforms, so a platform
				// overwritten earlier in this loop does not pass its new type onward. Example with
				// [Red, Green, Black]: one call gives [Black, Red, Green].
				kPlatformEntityList[indexNext].kEnitiyChangeType = kPlatformEntityListChangeType[i];
			}
			
			for (int i = 0; i < kPlatformEntityList.Count; ++i)
			{
				// Records each platform's type as its getter now reports it; this is the source
				// for the next rotation.
				kPlatformEntityListChangeType[i] = kPlatformEntityList[i].kEnitiyChangeType;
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
		
		for (int i = 0; i < kPlatformEntityList.Count; ++i)
		{
			kPlatformEntityList[i].kBehaveAsWallOnGreen = behaveAsWallOnGreen;
			KEntityChange entity = kPlatformEntityList[i]; 
			if (entity != null)
			{
				// Each platform starts in the type that matches its own kEnabled flag, so the
				// rotation begins from the layout set on the children.
				entity.kEnitiyChangeType = entity.kEnabled ? entity.kEntityTypeOnEnable : entity.kEntityTypeOnDisable;
			}
			// Added in sorted platform order, which keeps the two lists aligned.
			kPlatformEntityListChangeType.Add(kPlatformEntityList[i].kEnitiyChangeType);
		}
	}
}

public class SortEntityChangeAdvancedByAccending : IComparer<KEntityChangeAdvanced>
{
	public int Compare(KEntityChangeAdvanced a, KEntityChangeAdvanced b)
    {
		// Same ordering rules as the KEntityChange comparers, applied to KEntityChangeAdvanced.
		// Ties return 0 and can land in any order.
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

public class SortVerticalEntityChangeAdvancedByAccending : IComparer<KEntityChangeAdvanced>
{
	public int Compare(KEntityChangeAdvanced a, KEntityChangeAdvanced b)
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

public class SortEntityChangeAdvancedByDescending : IComparer<KEntityChangeAdvanced>
{
	public int Compare(KEntityChangeAdvanced a, KEntityChangeAdvanced b)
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

public class SortVerticalEntityChangeAdvancedByDescending : IComparer<KEntityChangeAdvanced>
{
	public int Compare(KEntityChangeAdvanced a, KEntityChangeAdvanced b)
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

public class KEntityGroupPlatformChange : KEntityTimer 
{
	public KEnumEntityChangeType kInitStateColor;
	public bool kIsHorizontal = true;
	public bool kIsLeftToRight = true;
	public KEnumEntityChangeType kWhatStateToChange = KEnumEntityChangeType.Green;

	protected List<KEntityChangeAdvanced> kPlatformEntityList = new List<KEntityChangeAdvanced>();
	protected KEnumEntityChangeType kChangeState;
	protected int kEntityCount;

	public override void Awake ()
	{		
		base.Awake();

		GrabAndSort();

		kChangeState = kInitStateColor;
	}

	public override void Start ()
	{		
		// InitState runs while kChangeState still equals kInitStateColor, so every platform first
		// gets the initial color. After the timer starts, the state switches to
		// kWhatStateToChange.
		InitState();

		base.Start();

		kChangeState = kChangeState == kInitStateColor ? kWhatStateToChange : kInitStateColor;
	}

	public void GrabAndSort()
	{
		kPlatformEntityList.Clear();

		kPlatformEntityList.AddRange(GetComponentsInChildren<KEntityChangeAdvanced>());

		if (kIsHorizontal)
		{
			if (kIsLeftToRight)
			{
				kPlatformEntityList.Sort(new SortEntityChangeAdvancedByAccending());
			}
			else
			{
				kPlatformEntityList.Sort(new SortEntityChangeAdvancedByDescending());
			}
		}
		else
		{
			if (kIsLeftToRight)
			{
				kPlatformEntityList.Sort(new SortVerticalEntityChangeAdvancedByAccending());
			}
			else
			{
				kPlatformEntityList.Sort(new SortVerticalEntityChangeAdvancedByDescending());
			}
		}
	}

	protected override void Enable(bool state)
	{
		if ( state && kEntityCount >= 0 && kEntityCount < kPlatformEntityList.Count)
		{
			// One platform changes per enable. After the last one the index wraps to 0 and the
			// target color flips, so a full pass of N enables recolors all N platforms.
			kPlatformEntityList[kEntityCount].kEnitiyChangeType = kChangeState;
			kEntityCount++;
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

		// Platforms start enabled unless the initial color is Red, and vertical groups make Green
		// act as a wall.
		bool state = kChangeState == KEnumEntityChangeType.Red ? false : true;

		for (int i = 0; i < kPlatformEntityList.Count; ++i)
		{
			kPlatformEntityList[i].kBehaveAsWallOnGreen = behaveAsWallOnGreen;
			kPlatformEntityList[i].kEnabled = state;
			kPlatformEntityList[i].kEnitiyChangeType = kChangeState;
		}
	}
}
