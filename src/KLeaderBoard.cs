/*
 * Holds a leaderboard's identifier, name and score; Post and Get forward the identifier to KSocial
 * to report the score or load scores.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;

[Serializable]
public class KLeaderBoard{
	public int kScore;
	public string kName="social.id";
	public string kID="com.norrelia.gamename.id";
	public KLeaderBoard(){}
	public string GetID(){
		return kID;
	}
	public void Post(){
		KSocial.ReportScore(kScore,kID);
	}
	public void Get(){
		KSocial.LoadScore(kID);
	}
}
