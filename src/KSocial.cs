/*
 * Static social entry points: CreateLeaderBoard returns a default KLeaderBoard, CreateAchievement
 * returns null, and the show, report and load methods have empty bodies.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;

public class KSocial{
	public KSocial(){}
	public static KLeaderBoard CreateLeaderBoard(){
		return new KLeaderBoard();
	}
	public static KAchievement CreateAchievement(){
		return null;
	}
	public static void ShowLeadeBoard(string leaderboardid){

	}
	public static void ReportScore(long score, string leaderboardid){

	}
	public static void LoadScore(string leaderboardid){
	}

}
