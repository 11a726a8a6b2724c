/*
 * Abstract component declaring callbacks for a score reported to, or loaded from, a leaderboard
 * given by its id.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

public abstract class KSocialEvent : KBaseComponent
{
	protected KSocialEvent(){
	}
	public abstract void OnLeaderBoardScoreReport(string leaderboardid,long score);
	public abstract void OnLeaderBoardScoreLoaded(string leaderboardid,long score);
}
