/*
 * Acts as the game's central Unity singleton. It gathers sibling components for events, settings,
 * purchases, achievements and background music, and ties their save and load together. Awake sets
 * the file paths, initializes the settings environment and the level data, and then loads, so
 * stored values overwrite the defaults just built. One shared binary writer and one shared reader
 * handle a level file and an application file. It also wraps scene loading in event hooks and
 * forwards sign-in, achievement, leaderboard and music calls.
 */
using UnityEngine;
using System;
using System.Collections;
public class KApplication : KBaseSystem
{
	#region public parameter
	public string kNameOfTheGame = "KGAMENAME";
	public int kVersionCode;
	public bool kSimulateMouseWithTouches;	
	#endregion
	#region static reference
	protected static KApplication kApplication = null;

	#endregion 

	#region internal parameter
	protected KApplicationEvent _kApplicationEvent;
	protected KApplicationEnvironment _kApplicationEnvironment;
	protected string kApplicationDataPath = "user/data";
	protected string kUserLevelDataPath = "user/data";
	public string kFileName = "com.gardalia.gamename";
	protected bool kApplicationPause = false;
	protected KDefaultLevel _talreLorLevelInfo;
	public int kApplicationFPS = -1;
	/// <summary>
	/// Stays true unless kInstance had to create a fresh KApplication because none existed in the
	/// scene; IsValid reports this.
	/// </summary>
	private static bool kIsInternalValid = true;
	protected KIAP kIAPComponent;
	KAchievementSystem kAchievement;
	KAudioSource kBackgroundAudio;
	/// <summary>
	/// Both are reused for every file, so each operation here opens, uses and closes them before
	/// the next file is touched.
	/// </summary>
	private KIOBinaryFileReader kBinaryReader = new KIOBinaryFileReader();
	private KIOBinaryFileWriter kBinaryWriter = new KIOBinaryFileWriter();
	#endregion

	#region internal function
	public bool IsValid()
	{
		return KApplication.kIsInternalValid;
	}
	#endregion
	#region property
	/// <summary>
	/// The cached static is used if set; otherwise the first KApplication in the scene is found,
	/// and only if none exists is a new GameObject with this component created.
	/// </summary>
	public static KApplication kInstance
	{
		get
		{
			if (KApplication.kApplication == null)
			{
				KApplication.kApplication = FindObjectOfType(typeof(KApplication)) as KApplication;
				if (KApplication.kApplication == null)
				{
					GameObject go = new GameObject("KApplication");
					KApplication.kApplication = go.AddComponent(typeof(KApplication)) as KApplication;
					KApplication.kIsInternalValid = false;
				}
			}
			return KApplication.kApplication;
		}
	}
	/// <summary>
	/// Looked up on every access instead of cached; when no KApplicationEvent is attached, a
	/// KDefaultApplicationEvent is added, so callers get an event component either way.
	/// </summary>
	public KApplicationEvent kApplicationEvent
	{
		get
		{
			_kApplicationEvent = this.GetComponent<KApplicationEvent>();
			if (_kApplicationEvent == null)
			{
				_kApplicationEvent = gameObject.AddComponent<KDefaultApplicationEvent>();
			}
			return _kApplicationEvent;
		}
	}
	public KApplicationEnvironment kApplicationEnvironment
	{
		get
		{
			_kApplicationEnvironment = this.GetComponent<KApplicationEnvironment>();
			if (_kApplicationEnvironment == null)
			{
				_kApplicationEnvironment = gameObject.AddComponent<KApplicationEnvironment>();
			}
			return _kApplicationEnvironment;
		}
	}
	/// <summary>
	/// Which event fires depends on the state before assignment: when not paused,
	/// OnAppliactionPause fires, otherwise OnAppliactionResume, and the new value is stored after
	/// the event.
	/// </summary>
	public bool kPause
	{
		set
		{
			if (kApplicationPause == false)
			{
				kApplicationEvent.OnAppliactionPause();
				kApplicationPause = value;
			}
			else
			{
				kApplicationEvent.OnAppliactionResume();
				kApplicationPause = value;
			}
		}
		get
		{
			return kApplicationPause;
		}
	}
	/// <summary>
	/// Searches this GameObject first, then the whole scene; only a found result is cached, so a
	/// null result repeats both searches on the next access.
	/// </summary>
	public KDefaultLevel talreLorLevelInfo
	{
		get
		{
			if (_talreLorLevelInfo == null)
			{
				_talreLorLevelInfo = this.GetComponent<KDefaultLevel>();
			}
			if (_talreLorLevelInfo == null)
			{
				_talreLorLevelInfo = FindObjectOfType(typeof(KDefaultLevel)) as KDefaultLevel;
			}
			return _talreLorLevelInfo;
		}
	}
	#endregion
	public KAchievementSystem GetAchievement()
	{
		return kAchievement;
	}
	/// <summary>
	/// The environment must be initialized before Load, because loading only overwrites keys that
	/// already exist in its dictionaries.
	/// </summary>
	public override void Awake()
	{
		base.Awake();
		Input.simulateMouseWithTouches = kSimulateMouseWithTouches;
		kApplicationDataPath = Application.persistentDataPath + "/" + kFileName;
		kIAPComponent = GetComponent<KIAP>();
		kAchievement = GetComponent<KAchievementSystem>();
		kBackgroundAudio = GetComponent<KAudioSource>();
		Application.targetFrameRate = kApplicationFPS;
		if (kApplicationEnvironment != null)
		{
			kApplicationEnvironment.Init();
		}
		if (talreLorLevelInfo != null)
		{
			// Built like kApplicationDataPath but from the level component's own kFileName, so
			// level data and application data go to separate files.
			kUserLevelDataPath = Application.persistentDataPath + "/" + talreLorLevelInfo.kFileName;
			talreLorLevelInfo.Init();
		}
        GooglePlayGames.PlayGamesPlatform.Activate();
		Load();
	}
	public override void Start()
	{
		base.Start();
		RegisterGameCenterEvent();
		// Start runs after Awake has already loaded saved data, so the start hook can read stored
		// settings.
		if (kApplicationEvent != null)
		{
			kApplicationEvent.OnAppliactionStart();
		}
	}
	protected void OnDisable()
	{
		DeRegisterGameCenterEvent();
	}
	protected virtual void OnApplicationFocus(Boolean state)
	{
		if (state)
		{
		}
	}
	public virtual void Quit()
	{
		Application.Quit();
	}
	protected virtual void OnApplicationQuit()
	{
		// SetInteger ignores this if AndroidSignIn is not configured in the environment; the Save
		// that follows persists the value.
		if (kInstance.IsSignedIn() == false)
		{
			GetEnvironment().SetInteger("AndroidSignIn", 0);
		}
		kInstance.Save();
	}
	public KApplicationEnvironment GetEnvironment()
	{
		return kApplicationEnvironment;
	}
	/// <summary>
	/// Writes the level file first, if level data exists, and then the application file, between
	/// the save start and end events; a failed open skips that component's data but still closes
	/// the writer.
	/// </summary>
	public void Save()
	{
		kApplicationEvent.OnApplicationSaveStart();
		if (talreLorLevelInfo != null)
		{
            if (kBinaryWriter.Write(kUserLevelDataPath))
            {
                talreLorLevelInfo.Save(kBinaryWriter);
            }
            else
            {
                Debug.Log("no such a file");
            }
            kBinaryWriter.Close();
		}
		WriteApplicationFile(kApplicationDataPath);

		kApplicationEvent.OnApplicationSaveEnd();
	}
	/// <summary>
	/// Mirrors Save: for each of the two files, a missing file is first written with default
	/// contents, so the read that follows has something to parse.
	/// </summary>
	public void Load()
	{
		if (kApplicationEvent != null)
		{
			kApplicationEvent.OnApplicationLoadStart();
		}
		if (talreLorLevelInfo != null)
		{
			Boolean isfile = System.IO.File.Exists(Application.persistentDataPath + "/" + talreLorLevelInfo.kFileName);
			if (isfile == false)
			{
				SaveInfoPreset();
			}
            if (kBinaryReader.Read(kUserLevelDataPath))
            {
                talreLorLevelInfo.Load(kBinaryReader);
            }
            else
            {
                Debug.Log("no such a file");
            }
            kBinaryReader.Close();
		}
		Boolean isfile2 = System.IO.File.Exists(Application.persistentDataPath + "/" + kFileName);
		if (isfile2 == false)
		{
			SavePreset();
		}
		ReadApplicationFile(kApplicationDataPath);

		if (kApplicationEvent != null)
		{
			kApplicationEvent.OnApplicationLoadEnd();
		}
	}
	/// <summary>
	/// Writes the level component's preset values, not its current state; Load calls it only when
	/// the level file does not exist yet.
	/// </summary>
	private void SaveInfoPreset()
	{
		if (talreLorLevelInfo != null)
		{
            if (kBinaryWriter.Write(kUserLevelDataPath))
            {
                talreLorLevelInfo.SavePreset(kBinaryWriter);
            }
            else
            {
                Debug.Log("no such a file");
            }
            kBinaryWriter.Close();
        }
	}
	private void SavePreset()
	{
		WriteApplicationFile(kApplicationDataPath);
	}
	/// <summary>
	/// Layout: a marker string, the version code, then the IAP, environment and achievement
	/// sections, each only if that component is attached. ReadApplicationFile uses the same order
	/// and null checks, so the same components must be attached at save and load time or the
	/// sections misalign.
	/// </summary>
	private void WriteApplicationFile(string filename)
	{
        if (kBinaryWriter.Write(filename))
        {
            kBinaryWriter.WriteString("KGA");	
            kBinaryWriter.WriteInterger(kVersionCode);
            if (kIAPComponent != null)
            {
                kIAPComponent.Save(kBinaryWriter);
            }
            if (kApplicationEnvironment != null)
            {
                kApplicationEnvironment.Save(kBinaryWriter);
            }
            if (kAchievement != null)
            {
                kAchievement.Save(kBinaryWriter);
            }
        }
        else
        {
            Debug.Log("no such a file");
        }
        kBinaryWriter.Close();
    }
	private void ReadApplicationFile(string filename)
	{
        if (kBinaryReader.Read(filename))
        {
            // The marker is read and discarded without being checked.
            kBinaryReader.ReadString();
            int tempver = kBinaryReader.ReadInterger();
            // A differing version only calls the new-version hook; loading continues with the same
            // layout.
            if (tempver != kVersionCode)
            {
                OnNewVerionOfFileDetected(0);
            }
            if (kIAPComponent != null)
            {
                kIAPComponent.Load(kBinaryReader);
            }
            if (kApplicationEnvironment != null)
            {
                kApplicationEnvironment.Load(kBinaryReader);
            }
            if (kAchievement != null)
            {
                kAchievement.Load(kBinaryReader);
            }
        }
        else
        {
            Debug.Log("no such a file");
        }
        kBinaryReader.Close();

    }
	public void OnNewVerionOfFileDetected(int filetype)
	{
		switch (filetype)
		{
			case 0 ://for kApplication
				break;
			case 1 ://for save environment
				break;
		}
	}
	/// <summary>
	/// Raises the quit hook for the current scene and the start hook for the target before the
	/// asynchronous load; with KDefaultApplicationEvent the quit hook saves all data.
	/// </summary>
	public void LoadScene(int sceneindex)
	{
		kApplicationEvent.OnApplationSceneQuit(Application.loadedLevel.ToString());
		kApplicationEvent.OnApplationSceneLoadStart(sceneindex.ToString());
		GC.Collect();
		StartCoroutine(PreLoadLevel(sceneindex));
	}
	/// <summary>
	/// Waits in a coroutine and then calls the immediate overload, so both scene events fire after
	/// the delay, not at the call.
	/// </summary>
	public void LoadScene(int sceneindex, float waittime)
	{
		StartCoroutine(LoadSceneAfterSomeTime(sceneindex, waittime));
	}
	public void LoadScene(string scenename)
	{
		kApplicationEvent.OnApplationSceneQuit(Application.loadedLevelName);
		kApplicationEvent.OnApplationSceneLoadStart(scenename);
		GC.Collect();
		StartCoroutine(PreLoadLevel(scenename));
	}
	public void LoadScene(string scenename, float waittime)
	{
		StartCoroutine(LoadSceneAfterSomeTime(scenename, waittime));
	}
	protected IEnumerator LoadSceneAfterSomeTime(int sceneindex, float waittime)
	{
		yield return new	WaitForSeconds(waittime);
		
		LoadScene(sceneindex);

		yield return null;
	}
	protected IEnumerator LoadSceneAfterSomeTime(string scene, float waittime)
	{
		yield return new	WaitForSeconds(waittime);
		
		LoadScene(scene);

		yield return null;

	}
	IEnumerator PreLoadLevel(string scenename)
	{
		AsyncOperation level = Application.LoadLevelAsync(scenename);
		if (level.isDone == true)
		{
			kApplicationEvent.OnApplationSceneLoadDone(scenename);
			yield return level;
		}
	}
	IEnumerator PreLoadLevel(int sceneindex)
	{
		AsyncOperation level = Application.LoadLevelAsync(sceneindex);
		if (level.isDone == true)
		{
			kApplicationEvent.OnApplationSceneLoadDone(sceneindex.ToString());
			yield return level;
		}
	}
	public KDefaultLevel GetLevelInfo()
	{
		return talreLorLevelInfo;
	}
	public void CreateLB()
	{
	}
	public void CloseLB()
	{
	}
	public void ShowLB()
	{
	}
	public void ShowLB(string leaderboardid)
	{
	}
	public void CreateIAP()
	{
	}
	public void CloseIAP()
	{
	}
	public void PurchaseIAP(string productid)
	{
	}
	public void ConsumeIAP(string productid)
	{
	}
	#region play_games
    public virtual bool IsSignedIn()
    {
        return Social.localUser.authenticated;
    }
    public virtual void SignIn()
    {
        Social.localUser.Authenticate((bool success) =>
        {
            OnSignIn(success);
        });
    }
    public virtual void SignIn(bool showDefaultAchievementBanner)
    {
        Social.localUser.Authenticate((bool success) =>
        {
            OnSignIn(success);
        });
    }		
    /// <summary>
    /// Runs only when signed in and an achievement system is attached; each entry is matched by
    /// kUniqueIDAndriod and refreshed from the platform, and OnAchievementLoaded fires even if
    /// nothing matched.
    /// </summary>
    public virtual void LoadAchievements()
	{
		if (Social.localUser.authenticated)
		{
			KAchievementSystem achievementsystem = GetAchievement();
			if (achievementsystem != null)
			{
				for (int i = 0; i < achievementsystem.Count; i++)
				{
					KAchievement achievement = achievementsystem.GetAchievement(i);
					if (achievement != null)
					{
						GooglePlayGames.BasicApi.Achievement achievetemp 
							= GooglePlayGames.PlayGamesPlatform.Instance.GetAchievement(achievement.kUniqueIDAndriod);
						if (achievetemp != null)
						{
							achievement.kTitle = achievetemp.Name;
							achievement.kDescription = achievetemp.Description;
							achievement.kIsHidden = !achievetemp.IsRevealed;
							achievement.kIsCompleted = achievetemp.IsUnlocked;
							// Only the unlocked flag is available, so progress becomes 0 or 100,
							// never a partial value.
							achievement.kPercentCompleted = achievetemp.IsUnlocked == true ? 100.0f : 0.0f;
							achievementsystem.SetAchievement(i, achievement);
						}
					}
				}
				OnAchievementLoaded();
			}
		}
	}
	public virtual void ShowAchievementAll()
	{
		if (Social.localUser.authenticated)
		{
            Social.ShowAchievementsUI();
        }
	}
	public virtual void ShowLeaderBoardAll()
	{
		if (Social.localUser.authenticated)
		{
			Social.ShowLeaderboardUI();
		}
	}
	public virtual void ShowLeaderBoard(string leaderboardid)
	{
		if (String.IsNullOrEmpty(leaderboardid) == true)
		{
			return;
		}
		if (Social.localUser.authenticated)
		{
			GooglePlayGames.PlayGamesPlatform.Instance.ShowLeaderboardUI(leaderboardid);
		}
	}

	/// <summary>
	/// When not authenticated nothing is sent and OnReportProgress is never called; ReportScore
	/// behaves the same way.
	/// </summary>
	public virtual void ReportProgress(string achievementid, double progress)
	{
		if (String.IsNullOrEmpty(achievementid) == true)
		{
			return;
		}
		if (Social.localUser.authenticated)
		{
            Social.ReportProgress(achievementid, progress, (bool success) =>
            {
                OnReportProgress(success);
            });
		}
	}
	public virtual void ReportScore(string leaderboardid, long score)
	{
		if (String.IsNullOrEmpty(leaderboardid) == true)
		{
			return;
		}
		if (Social.localUser.authenticated)
		{
            Social.ReportScore(score, leaderboardid, (bool success) =>
            {
                OnReportScore(success);
            });
		}
	}
	/// <summary>
	/// Failure counts SignInTry down and clamps it at -3: a stored 0 becomes -1, -2 becomes -3, and
	/// -3 stays -3. A missing SignInTry reads as -1, and the write is then ignored.
	/// </summary>
	protected virtual void OnSignIn(bool success)
	{
		if (success)
		{
			LoadAchievements();
			GetEnvironment().SetInteger("AndroidSignIn", 1);
		}
		else
		{
			int i = GetEnvironment().GetInterger("SignInTry");
			i--;
			if (i <= -3) 
			{
				i = -3;
			}
			GetEnvironment().SetInteger("SignInTry",i);
		}
	}
	protected virtual void OnAchievementLoaded()
	{
		if (kAchievement != null)
		{
			kAchievement.OnUpdateAchievementList();
		}

	}
	protected virtual void OnReportScore(bool success)
	{

	}
	protected virtual void OnReportProgress(bool success)
	{

	}
	#endregion

	#region game_center
	protected void RegisterGameCenterEvent()
	{

	}
	protected void DeRegisterGameCenterEvent()
	{

	}

	#endregion
	#region back_ground_music
	/// <summary>
	/// Every music call does nothing when Awake found no KAudioSource on this GameObject.
	/// </summary>
	public virtual void SetMute(bool state)
	{
		if (kBackgroundAudio != null)
		{
			kBackgroundAudio.kMuteState = state;
		}
	}
	public virtual void PlayMusic(Boolean immediate = false)
	{
		if (kBackgroundAudio != null)
		{
			if (immediate)
			{
				kBackgroundAudio.PlayImmediate();
			}
			else
			{
				kBackgroundAudio.Play();
			}
		}
	}
	public virtual void StopMusic(Boolean isfade = false)
	{
		if (kBackgroundAudio != null)
		{
			if (isfade)
			{
				kBackgroundAudio.FadeStop();
			}
			else
			{
				kBackgroundAudio.Stop();
			}
		}
	}
	public virtual void FadeMusic(AudioClip clip)
	{
		if (kBackgroundAudio != null)
		{
			kBackgroundAudio.FadeAudio(clip);
		}
	}
	public virtual void FadeMusic(string name)
	{
		if (kBackgroundAudio != null)
		{
			kBackgroundAudio.FadeAudio(name);
		}
	}
	#endregion
}
