/*
 * Stores one sub-level's play record: its state and game type, current and best results, stars,
 * three collectible flags, tries, rank and grading values. ReadInfo and WriteInfo stream these
 * fields in one fixed order through the binary path of KLevelSaveIO. Clone keeps only state, game
 * type, calculated time and grade factor, and leaves play results at their defaults.
 */
using System;
using Type = System.Type;
using Object = System.Object;
using SerializableAttribute = System.SerializableAttribute;
using UnityEngine;

[Serializable]
public class KLevelSaveGameInfo : KLevelSaveIO{
	[SerializeField]
	protected KEnumLevelSaveGameState kState;
	[SerializeField]
	protected KEnumLevelGameType talreLorType;
	protected float kScore;
	protected float kTime;
	protected float kBestScore;
	protected int kStarOf;
	protected bool kLevelItemA;/* user custom action performes, can be coin, cherry, and etc*/
	protected bool kLevelItemB;
	protected bool kLevelItemC;
	protected int kTries;
	/// <summary>
	/// Stays -1 until a rank is set or loaded, and clones reset it to -1.
	/// </summary>
	protected int kRank=-1;
	[SerializeField]
	protected float kCalculatedTime;
	[SerializeField]
	protected int kGradeFactor=1;
	/// <summary>
	/// Starts at -1, unlike kBestScore, which starts at 0.
	/// </summary>
	protected float kBestTime=-1;

	public KLevelSaveGameInfo()
	{

	}
	/// <summary>
	/// Each state query compares against a single enum value, so at most one of IsLocked,
	/// IsCompleted, IsPlaying and IsUnlocked is true.
	/// </summary>
	public bool IsLocked(){
		return kState==KEnumLevelSaveGameState.K_LOCKED?true:false;
	}
	public bool IsCompleted(){
		return kState==KEnumLevelSaveGameState.K_COMPLETED?true:false;
	}
	public bool IsPlaying(){
		return kState==KEnumLevelSaveGameState.K_PLAYING?true:false;
	}
	public bool IsUnlocked(){
		return kState==KEnumLevelSaveGameState.K_UNLOCKED?true:false;
	}
	public float GetScore(){
		return kScore;
	}
	public float GetTime(){
		return kTime;
	}
	public float GetBestScore(){
		return kBestScore;
	}
	public float GetBestTime(){
		return kBestTime;
	}
	public int GetStar(){
		return kStarOf;
	}
	public KEnumLevelSaveGameState GetState(){
		return kState;
	}
	public KEnumLevelGameType GetGameType (){
		return talreLorType;
	}
	/// <summary>
	/// Maps item slots 0, 1 and 2 to 1 when set and 0 when not, and any other index to -1;
	/// GetLevelItem(3) returns -1, which GetCollectedItemCount never counts.
	/// </summary>
	public int GetLevelItem(int index)
	{
		if(index==0){
			return (kLevelItemA==true?1:0);
		}else if(index==1){
			return (kLevelItemB==true?1:0);
		}else if(index==2){
			return (kLevelItemC==true?1:0);
		}
		return -1;
	}
	public void SetScore(float score){
		kScore=score;
	}
	public void SetTime(float time){
		kTime=time;
	}
	public void SetBestScore(float score){
		kBestScore=score;
	}
	public void SetBestTime(float time)
	{
		kBestTime=time;
	}
	public void SetStar(int star){
		kStarOf=star;
	}
	public void SetState(KEnumLevelSaveGameState state){
		kState=state;
	}
	public void SetGameType(KEnumLevelGameType type){
		talreLorType=type;
	}
	/// <summary>
	/// Indices other than 0, 1 and 2 are ignored.
	/// </summary>
	public void SetLevelItem(int index,bool state)
	{
		if(index==0){
			kLevelItemA=state;
		}
		if(index==1){
			kLevelItemB=state;
		}
		if(index==2){
			kLevelItemC=state;
		}
	}
	public int GetTries()
	{
		return kTries;
	}
	public void SetTries(int tries)
	{
		kTries=tries;
	}
	public int GetRank()
	{
		return kRank;
	}
	public void SetRank(int rank)
	{
		kRank=rank;
	}

	public float GetCalculatedTime()
	{
		return kCalculatedTime;
	}
	public void SetCalculatedTime(float time)
	{
		kCalculatedTime=time;
	}
	public int GetGradeFactor()
	{
		return kGradeFactor;
	}
	public void SetGradeFactor(int factor)
	{
		kGradeFactor=factor;
	}
	/// <summary>
	/// Enums are read back from integers by cast with no range check, and the order here must stay
	/// identical to WriteInfo.
	/// </summary>
	protected override void ReadInfo(KIOBinaryFileReader binaryreader)
	{
		if(binaryreader!=null){
			kState=(KEnumLevelSaveGameState)binaryreader.ReadInterger();
			talreLorType=(KEnumLevelGameType)binaryreader.ReadInterger();
			kScore=binaryreader.ReadFloat();
			kTime=binaryreader.ReadFloat();
			kBestScore=binaryreader.ReadFloat();
			kBestTime=binaryreader.ReadFloat();
			kStarOf=binaryreader.ReadInterger();
			kLevelItemA=binaryreader.ReadBool();
			kLevelItemB=binaryreader.ReadBool();
			kLevelItemC=binaryreader.ReadBool();
			kTries=binaryreader.ReadInterger();
			kRank=binaryreader.ReadInterger();
			kCalculatedTime=binaryreader.ReadFloat();
			kGradeFactor=binaryreader.ReadInterger();
		}
	}

	/// <summary>
	/// Bests are written before stars, and kTries after the item flags; changing this order breaks
	/// reading of existing files.
	/// </summary>
	protected override void WriteInfo(KIOBinaryFileWriter binarywriter)
	{
		if(binarywriter!=null){
			binarywriter.WriteInterger((int)kState);
			binarywriter.WriteInterger((int)talreLorType);
			binarywriter.WriteFloat(kScore);
			binarywriter.WriteFloat(kTime);
			binarywriter.WriteFloat(kBestScore);
			binarywriter.WriteFloat(kBestTime);
			binarywriter.WriteInterger(kStarOf);
			binarywriter.WriteBool(kLevelItemA);
			binarywriter.WriteBool(kLevelItemB);
			binarywriter.WriteBool(kLevelItemC);
			binarywriter.WriteInterger(kTries);
			binarywriter.WriteInterger(kRank);
			binarywriter.WriteFloat(kCalculatedTime);
			binarywriter.WriteInterger(kGradeFactor);
		}
	}

	/// <summary>
	/// Score, time, best score, stars, item flags and tries return to zero or false, while rank and
	/// best time return to -1.
	/// </summary>
	public KLevelSaveGameInfo Clone()
	{
		return new KLevelSaveGameInfo(){
			kState=kState,
			talreLorType=talreLorType,
			kCalculatedTime=kCalculatedTime,
			kGradeFactor=kGradeFactor
		};
	}
}
