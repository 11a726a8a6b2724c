/*
 * Decides which achievements have just been earned from the saved level progress and reports each
 * one once. UpdateRules reads the current main level from the environment and evaluates the two
 * rules tied to that main level. It then evaluates the key, single-try and all-clear rules. Each
 * evaluation goes through UpdateRule, which tests the condition only while the achievement is
 * still incomplete; on success it marks the achievement 100 percent, reports progress and returns
 * it. The helper checks walk KApplication's level info: a user owns main levels, each with
 * sub-levels, and several helpers treat the last sub-level separately from the others.
 * OnUpdateAchievementList refreshes an on-screen achievement list if one is present.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The achievement list kListOfAchievements and ReportProgress come from KAchievementSystem; this
/// class supplies the rule logic for ids 0 to 19.
/// </summary>
public sealed class KSimpleSpyAchievement : KAchievementSystem 
{
	/// <summary>
	/// Reassigned by FindObjectOfType on every OnUpdateAchievementList call. It stays null when no
	/// KGUIAchievementList is in the scene.
	/// </summary>
	KGUIAchievementList kGUIAchievementList = null;

	public override void Start()
	{
		base.Start();
	}
	
	public override void OnUpdateAchievementList()
	{
		base.OnUpdateAchievementList();
		
		// The base update runs first, then the on-screen list is refreshed. With no list in the
		// scene the refresh is skipped.
		kGUIAchievementList = (KGUIAchievementList)(FindObjectOfType(typeof(KGUIAchievementList)));
		if(kGUIAchievementList != null)
		{
			kGUIAchievementList.UpdateAchievement();
		}
	}
	
	/// <summary>
	/// Returns the achievements newly completed by this call, in the order they were checked. The
	/// result is an empty list, not null, when nothing new is earned.
	/// </summary>
	public override List<KAchievement> UpdateRules()
	{
		// MainLevel and SubLevel, read from the environment, identify the level just played.
		int lMainLevelIndex = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
		int lSubLevelIndex = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
		KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(lMainLevelIndex, lSubLevelIndex);
		
		// completed a level
		List<KAchievement> lListOfNewCompletedAchievements = new List<KAchievement>();
		// Only the rules of the main level just played are checked here. Main level n checks rule
		// n (normal sub-levels cleared) and rule n + 4 (last sub-level cleared); for example,
		// MainLevel 2 checks ids 2 and 6. A MainLevel outside 0 to 3 adds none of these rules.
		if(lMainLevelIndex == 0)
		{
			KAchievement lAchievement = UpdateRule(0);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}

			lAchievement = UpdateRule(4);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
		}
		if(lMainLevelIndex == 1)
		{
			KAchievement lAchievement = UpdateRule(1);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
			
			lAchievement = UpdateRule(5);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
		}
		if(lMainLevelIndex == 2)
		{
			KAchievement lAchievement = UpdateRule(2);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
			
			lAchievement = UpdateRule(6);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
		}
		if(lMainLevelIndex == 3)
		{
			KAchievement lAchievement = UpdateRule(3);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
			
			lAchievement = UpdateRule(7);
			if(lAchievement != null)
			{
				lListOfNewCompletedAchievements.Add(lAchievement);	
			}
		}

		// operator levels
		// collect key X leves (8 - 13)
		KAchievement lAchievementX = UpdateRule(8);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		lAchievementX = UpdateRule(9);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		lAchievementX = UpdateRule(10);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		lAchievementX = UpdateRule(11);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		lAchievementX = UpdateRule(12);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		lAchievementX = UpdateRule(13);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}	
	
		// completing 3 levels in one try (14)
		lAchievementX = UpdateRule(14);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		
		// reaching 5 plays within 1 time
		lAchievementX = UpdateRule(17);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}

		// reaching 10 plays within 1 time
		lAchievementX = UpdateRule(18);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}
		
		// completing all levels with all keys collected
		lAchievementX = UpdateRule(19);
		if(lAchievementX != null)
		{
			lListOfNewCompletedAchievements.Add(lAchievementX);	
		}

		return lListOfNewCompletedAchievements;
	}

	public override KAchievement UpdateRule(int id)
	{
		// Ids below zero, or at or beyond the list count, return null without touching the list.
		// An id in range but without a case below also falls through to null.
		if(id >= 0 && id < kListOfAchievements.Count)
		{
			switch(id)
			{
				/// <summary>
				/// ////////////////completed all 1-15 normal levels in director option
				/// </summary>
				case 0 : 
				{		
					// Every case follows the same steps. A null or already completed entry yields
					// null, so a finished achievement is reported only once. Otherwise its
					// condition is tested; on success the entry is marked done at 100 percent,
					// stored back at its index, passed to ReportProgress and returned.
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// Main level 0 is checked here; cases 1 to 3 pass main levels 1 to 3
							// to the same helper.
							if(IsClearFirst15Levels(0))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				//////////////completed all 1-15 normal levels in lord option
				case 1 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearFirst15Levels(1))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				//////////////completed all 1-15 normal levels in officer option
				case 2 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearFirst15Levels(2))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////completed all 1-15 normal levels in recruit option
				/// </summary>
				case 3 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearFirst15Levels(3))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}

				/// <summary>
				/// ////////////////completed 1-7 bonus levels in director option
				/// </summary>
				case 4 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// Bonus rules 4 to 7 pass main levels 0 to 3 to IsClearBonusLevel.
							if(IsClearBonusLevel(0))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////completed 1-7 bonus levels in lord option
				/// </summary>
				case 5 :		
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearBonusLevel(1))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////completed 1-7 bonus levels in officer option
				/// </summary>
				case 6 :		
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearBonusLevel(2))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////completed 1-7 bonus levels in recruit option
				/// </summary>
				case 7 :		
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsClearBonusLevel(3))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 10 keys
				/// </summary>
				case 8 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// Cases 8 to 13 differ only in the key threshold passed to
							// IsCollectedKeys.
							if(IsCollectedKeys(10))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 20 keys
				/// </summary>
				case 9 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCollectedKeys(20))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 30 keys
				/// </summary>
				case 10 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCollectedKeys(30))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 40 keys
				/// </summary>
				case 11 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCollectedKeys(40))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 50 keys
				/// </summary>
				case 12 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCollectedKeys(50))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////collecting 60 keys
				/// </summary>
				case 13 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCollectedKeys(60))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}

				/// <summary>
				/// ////////////////Completing any 3 levels in one try
				/// </summary>
				case 14 :
				{		
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// Cases 14, 17 and 18 differ only in the first-try count passed to
							// IsSingleTry.
							if(IsSingleTry(3))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}

				/// <summary>
				/// ////////////////Reaching suicide points
				/// </summary>
				case 15 :
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// This looks only at the level named by the MainLevel and SubLevel
							// environment values, not at saved progress as a whole.
							if(IsReachSuicidePoint())
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				
				/// <summary>
				/// ////////////////Playing 500 tries in total
				/// </summary>
				case 16 :
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							// The threshold is met at 500 or more total tries, summed over
							// unlocked main levels by GetTotalTries.
							if(GetTotalTries() >= 500)
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////Completing any 5 random levels in one try
				/// </summary>
				case 17 :	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsSingleTry(5))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////Completing any 10 random levels in one try
				/// </summary>
				case 18 :		
				{	
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsSingleTry(10))
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				/// <summary>
				/// ////////////////Completing all levels with all keys collected
				/// </summary>
				case 19 : 	
				{
					KAchievement lAchievement = (KAchievement)kListOfAchievements[id];
					if(lAchievement != null)
					{
						if(lAchievement.kIsCompleted == false)
						{
							if(IsCompleteAllAndAllKeys())
							{
								lAchievement.kIsCompleted = true;
								lAchievement.kPercentCompleted = 100;
								kListOfAchievements[id] = lAchievement;
								ReportProgress(id, 100);
								return kListOfAchievements[id];
							}
						}
					}
					break;
				}
				
			}
		}
		// Reached for out-of-range ids, ids without a case, null or finished entries, and unmet
		// conditions.
		return null;
	}

	/// <summary>
	/// Walks every main level, locked ones included, and every sub-level, returning false at the
	/// first failure. A sub-level fails if it is not completed, or if it is not the last one and
	/// its item slot 0 is 0. For example, with 16 sub-levels, indices 0 to 14 need the item and
	/// index 15 only needs completion. Sub-levels with no saved info are skipped, and a missing
	/// user gives false.
	/// </summary>
	protected bool IsCompleteAllAndAllKeys()
	{
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalSystem = lUser.GetInfo().GetLevelCount();
			for(int i = 0 ; i < lTotalSystem;  i++)
			{
				int lTotalLevel = lUser.GetInfo().GetLevelOf(i).GetLevelCount();
				for(int j = 0 ; j < lTotalLevel;  j++)
				{
					KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(i, j);
					if(lCurrentGameInfo != null)
					{
						if(lCurrentGameInfo.IsCompleted() == false)
						{
							return false;
						}
						if(j != lTotalLevel - 1 && lCurrentGameInfo.GetLevelItem(0) == 0)
						{
							return false;
						}
					}
				}
			}
		}
		else
		{
			return false;
		}

		return true;
	}

	/// <summary>
	/// Counts completed sub-levels of one main level, excluding the last, and succeeds only if all
	/// of them are completed. For example, with 16 sub-levels, indices 0 to 14 are checked and all
	/// 15 must be complete. With exactly one sub-level nothing is checked and 0 equals 0, so the
	/// result is true. With zero sub-levels the target is -1, so the result is false.
	/// </summary>
	protected bool IsClearFirst15Levels(int levelid)
	{
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalLevel = lUser.GetInfo().GetLevelOf(levelid).GetLevelCount();
			int lClearLevel = 0;
			for(int j = 0 ; j < lTotalLevel - 1;  j++)
			{
				KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(levelid, j);
				if(lCurrentGameInfo != null)
				{
					if(lCurrentGameInfo.IsCompleted() == true)
					{
						lClearLevel++;
					}
				}
			}
			
			if(lClearLevel == lTotalLevel - 1)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Only the completion of the last sub-level of the given main level matters. A missing user or
	/// missing save info gives false.
	/// </summary>
	protected bool IsClearBonusLevel(int levelid)
	{
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalLevel = lUser.GetInfo().GetLevelOf(levelid).GetLevelCount();
			KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(levelid, lTotalLevel - 1);
			if(lCurrentGameInfo != null)
			{
				if(lCurrentGameInfo.IsCompleted() == true)
				{
					return true;
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Counts completed non-last sub-levels whose item slot 0 equals 1, looking only at unlocked
	/// main levels. Locked main levels contribute nothing even if they hold saved progress.
	/// </summary>
	protected bool IsCollectedKeys(int count)
	{
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalSystem = lUser.GetInfo().GetLevelCount();
			int lClearKeys = 0;
			for(int i = 0; i < lTotalSystem;  i++)
			{
				if(lUser.GetInfo().GetLevelOf(i).GetState() == KEnumLevelSaveGameState.K_UNLOCKED)
				{
					int lTotalLevel = lUser.GetInfo().GetLevelOf(i).GetLevelCount();
					for(int j = 0 ; j < lTotalLevel - 1;  j++)
					{
						KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(i, j);
						if(lCurrentGameInfo != null)
						{
							if(lCurrentGameInfo.IsCompleted() == true)
							{
								if(lCurrentGameInfo.GetLevelItem(0) == 1)
								{
									lClearKeys++;
								}
							}
						}
					
						// The count rises by at most one per sub-level, so equality is reached at
						// the first point where the threshold is met. The method returns as soon
						// as that happens instead of finishing the walk.
						if(lClearKeys == count)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}

	/// <summary>
	/// True when item slot 1 of the current level's save info equals 1. A missing save info gives
	/// false.
	/// </summary>
	protected bool IsReachSuicidePoint()
	{
		int lMainLevelIndex = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
		int lSubLevelIndex = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
		KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(lMainLevelIndex, lSubLevelIndex);
		if(lCurrentGameInfo != null)
		{
			if(lCurrentGameInfo.GetLevelItem(1) == 1)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Counts completed sub-levels, the last one included, whose try count is exactly 1, within
	/// unlocked main levels only. It returns true as soon as the count equals the requested number,
	/// so a count of 3 succeeds on the third such sub-level found.
	/// </summary>
	protected bool IsSingleTry(int count)
	{
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalSystem = lUser.GetInfo().GetLevelCount();
			int lSinglePlays = 0;
			for(int i = 0; i < lTotalSystem;  i++)
			{
				if(lUser.GetInfo().GetLevelOf(i).GetState() == KEnumLevelSaveGameState.K_UNLOCKED)
				{
					int lTotalLevel = lUser.GetInfo().GetLevelOf(i).GetLevelCount();
					for(int j = 0 ; j < lTotalLevel;  j++)
					{
						KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(i, j);
						if(lCurrentGameInfo != null)
						{
							if(lCurrentGameInfo.IsCompleted() == true)
							{
								if(lCurrentGameInfo.GetTries() == 1)
								{
									lSinglePlays++;
								}
							}
						}
						
						if(lSinglePlays == count)
						{
							return true;
						}
					}
				}
			}
		}
		return false;
	}
	
	/// <summary>
	/// Adds up the try counts of every sub-level in unlocked main levels. Sub-levels without save
	/// info add nothing. With no user the total is 0.
	/// </summary>
	protected int GetTotalTries()
	{
		int lTotalTries = 0;
		KLevelUser lUser = KApplication.kInstance.GetLevelInfo().GetUser();
		if(lUser != null)
		{
			int lTotalSystem = lUser.GetInfo().GetLevelCount();
			for(int i = 0 ; i < lTotalSystem;  i++)
			{
				if(lUser.GetInfo().GetLevelOf(i).GetState() == KEnumLevelSaveGameState.K_UNLOCKED)
				{
					int lTotalLevel = lUser.GetInfo().GetLevelOf(i).GetLevelCount();
					for(int j = 0 ; j < lTotalLevel;  j++)
					{
						KLevelSaveGameInfo lCurrentGameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(i, j);
						if(lCurrentGameInfo != null)
						{
							lTotalTries += lCurrentGameInfo.GetTries();
						}
					}
				}
			}
		}
		return lTotalTries;
	}
}
