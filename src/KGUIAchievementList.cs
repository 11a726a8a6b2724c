/*
 * Mirrors the achievement system into a vertical swipe list of achievement rows. OnInit collects
 * one KGUIAchievementItem per swipe-list entry; it runs from Start when kInitOnStart is set, or
 * when other code calls it. UpdateAchievement then pairs row i with achievement i and writes the
 * title, completion state and either the completed or the pending description. OnInit must run
 * first, or the row list is empty and nothing is updated.
 */
using System.Collections.Generic;
using UnityEngine;

public class KGUIAchievementList : MonoBehaviour
{
	public bool kInitOnStart;
	
	protected KSwipeControListY kVerticalSwipeList;
	
	protected List<KGUIAchievementItem> kAchievementList = new List<KGUIAchievementItem>();
	
	protected void Start()
	{
		if (kInitOnStart)
		{
			OnInit();
		}
	}
	
	public virtual void OnInit()
	{
		kVerticalSwipeList = GetComponent<KSwipeControListY>();
		if (kVerticalSwipeList != null)
		{
			// Each call appends to the list, and an entry without a KGUIAchievementItem adds null,
			// which UpdateAchievement skips.
			for (int i = 0; i < kVerticalSwipeList.kListItems.Length; i++)
			{
				KGUIAchievementItem item = kVerticalSwipeList.kListItems[i].GetComponent<KGUIAchievementItem>();
				kAchievementList.Add(item);
			}
		}
	}
	
	public virtual void UpdateAchievement()
	{
		KAchievementSystem achievementSystem = KApplication.kInstance.GetAchievement();
		if (achievementSystem != null)
		{
			//update
			for (int i = 0; i < kAchievementList.Count; i ++)
			{
				KGUIAchievementItem item = kAchievementList[i];
				if (item != null)
				{
					// Rows match achievements by position, so the fourth row (index 3) shows
					// whatever GetAchievement(3) returns.
					KAchievement achievement = achievementSystem.GetAchievement(i);
					if (achievement != null)
					{
						item.SetTitle(achievement.kTitle);
						item.SetState(achievement.kIsCompleted);
						
						if (achievement.kIsCompleted)
						{
							item.SetInfo(achievement.kDescriptionOnCompleted);
						}
						else
						{
							item.SetInfo(achievement.kDescription);
						}
					}
				}
			}
		}
	}
}
