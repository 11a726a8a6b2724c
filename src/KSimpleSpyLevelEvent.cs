/*
 * Runs one level of the spy game from entry to completion, working on the saved record picked by
 * the environment integers MainLevel and SubLevel. It updates that record's state, tries, times,
 * rank and collected items, and unlocks further sublevels and main levels. OnLevelEnter finds the
 * HUD, dialogs and other scene objects, so the hooks that use them depend on it having run first.
 * Two environment keys carry state between hooks and scene loads: MemoryCard marks a card picked
 * during this run, and fromWhat is a code that steers music and the level banner. On completion
 * either an achievement toast or the completion dialog is shown, and the toast hands over to the
 * dialog when it hides. LoadNextLevel and IsNext apply the same rules for what counts as a
 * playable next level.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public sealed class KSimpleSpyLevelEvent : KLevelEvents {
    /// <summary>
    /// When true, OnLevelFailed reloads the scene after kAutoRestartTime seconds (1.25 by default)
    /// instead of opening the failed dialog.
    /// </summary>
    private bool kAutoRestart = true;
    
    private float kAutoRestartTime = 1.25f;

    /// <summary>
    /// Scene objects located in OnLevelEnter with FindObjectOfType; each stays null when the scene
    /// has no such component.
    /// </summary>
    private KGUIHudEvent kGUIHudEvent;
    private KSimpleSpy kPlayer;
	private KMemoryCard kMemoryCard;

	/// <summary>
	/// Last level time written to the HUD by Update; it is the baseline for the 0.02 refresh
	/// threshold.
	/// </summary>
	protected float kCurrentLevelTime;

    protected KGUIMessageDialog kAchievementDialog;
    protected KGUIPreLoader kPreLoader;
    protected TalreLorHudInfo talreLorHudInfo;
    /// <summary>
    /// Set by OnLevelCompleted when this run improves the stored rank or best time, and passed to
    /// the completion dialog's ShowRank and ShowTime.
    /// </summary>
    protected bool kIsNewGradeDetected;
    protected bool kIsNewBestTimeDetected;
    
    protected override void Start() {
        base.Start();

        // Reset here, so every scene load, including the reload after a failure, starts the HUD
        // baseline at zero.
        kCurrentLevelTime = 0.0f;
        // Only ShowEndSceneAftersomeTime uses the preloader, showing it before the end scene
        // loads; a null value is tolerated there.
        kPreLoader = FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
    }
    
    protected override void Update() {
        base.Update();

        // The HUD is refreshed only once the rounded time has moved more than 0.02 past the last
        // value written. For example, 10.00 shown and 10.05 now gives 0.05, so the HUD updates and
        // 10.05 becomes the new baseline. A value at or below the baseline never triggers an
        // update.
        if(kLevelRoundedTime - kCurrentLevelTime > 0.02f) {
            kCurrentLevelTime = kLevelRoundedTime;

            if(kGUIHudEvent != null) {
                kGUIHudEvent.SetTime(kLevelRoundedTime);
            }
        }
    }
    
    public override void OnLevelEnter() {
        base.OnLevelEnter();
		
        // These references are null until this method runs; later hooks check most of them for
        // null before use.
        kGUIHudEvent = FindObjectOfType(typeof(KGUIHudEvent)) as KGUIHudEvent;
        kAchievementDialog = FindObjectOfType(typeof(KGUIMessageDialog)) as KGUIMessageDialog;
        kPlayer = FindObjectOfType(typeof(KSimpleSpy)) as KSimpleSpy;
        kMemoryCard = FindObjectOfType(typeof(KMemoryCard)) as KMemoryCard;
        talreLorHudInfo = FindObjectOfType(typeof(TalreLorHudInfo)) as TalreLorHudInfo;

        // The save-record lookups in this class start from this pair of environment integers.
        int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
        int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");

        // Only an unlocked record is moved to playing, so a completed level keeps its state on
        // replay. GetState returns K_NONE when no record exists, so nothing is written in that
        // case.
        if(GetState(mainLevel, subLevel) == KEnumLevelSaveGameState.K_UNLOCKED) {
            SetState(mainLevel, subLevel, KEnumLevelSaveGameState.K_PLAYING);
        }

        // Counts this entry as an attempt unless the level is already completed.
        TryUntilComplete();
        
        // The stored pickup is read first and the per-run MemoryCard flag is cleared after it, so
        // the flag checked in OnLevelCompleted reflects only a card picked during this run.
        bool bIsPicked = GetLevelItem(0);        
        KApplication.kInstance.GetEnvironment().SetBool("MemoryCard", false);

        // A card already recorded as collected is hidden, so a replay cannot pick it up again and
        // add another key on completion.
        if(bIsPicked && kMemoryCard != null) {
            kMemoryCard.gameObject.SetActive(false);
		}
	}

	public override void OnLevelStart() {
		base.OnLevelStart();
        
        // Achievement rule 16 is evaluated on every level start, and any achievement it returns is
        // shown as a 4-second toast titled Achievement Unlocked.
        if(KApplication.kInstance.IsValid()) {
            KAchievementSystem achievement = KApplication.kInstance.GetAchievement();

            if(achievement != null) {
                KAchievement acd = achievement.UpdateRule(16);

                if(acd != null) {
                    ShowAchievementDialog("Achievement Unlocked", acd.kTitle, 4.0f);
                }
            }
        }

        if(KApplication.kInstance.IsValid()) {
            // OnLevelFailed writes 4 to fromWhat, so a start that follows a failure skips the
            // music fade.
            int fromWhat = KApplication.kInstance.GetEnvironment().GetInterger("fromWhat");

            if(fromWhat != 4) {
                int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");

                // Main levels 1 and 3 fade to bgmusic2; 0, 2 and every other value fade to
                // bgmusic.
                if(mainLevel == 0 || mainLevel == 2) {
                    KApplication.kInstance.FadeMusic("bgmusic");
                }
                else if(mainLevel == 1 || mainLevel == 3) {
                    KApplication.kInstance.FadeMusic("bgmusic2");
                }
                else {
                    KApplication.kInstance.FadeMusic("bgmusic");
                }
            }

            // Codes 2 and 6 also play the HUD banner showing the sublevel number.
            if(fromWhat == 2 || fromWhat == 6) {
                if(talreLorHudInfo != null) {
                    int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");

                    // SubLevel is zero-based and the banner is one higher, so SubLevel 4 plays
                    // Level 5.
                    subLevel ++;

                    talreLorHudInfo.Play("Level " + subLevel.ToString());
                }
            }

            // After the reset to 3 and the save, a later start with no new code fades the music
            // and shows no banner.
            KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 3);
            KApplication.kInstance.Save();
        }
    }

    public override void OnLevelExit() {
        base.OnLevelExit();
        
        // Pause sets timeScale to 0, so it is restored here in case the level is left while
        // paused.
        Time.timeScale = 1.0f;
        
        int fromWhat = KApplication.kInstance.GetEnvironment().GetInterger("fromWhat");

        // Switches to uimusic unless fromWhat is 6.
        if(fromWhat != 6 && KApplication.kInstance.IsValid()) {
            KApplication.kInstance.FadeMusic("uimusic");
        }
    }

    public override void OnLevelFailed() {
        base.OnLevelFailed();
        
        // Marks the next start as following a failure, so OnLevelStart skips its music fade and
        // OnLevelExit still switches to uimusic.
        KApplication.kInstance.GetEnvironment().SetInteger ("fromWhat", 4);
        
        // Without a HUD nothing else happens here, including the automatic restart.
        if(kGUIHudEvent != null) {
            kGUIHudEvent.Disable();

            if(kAutoRestart) {
                // Reloads the scene that is currently loaded, taken from
                // Application.loadedLevelName, once the delay has passed.
                StartCoroutine(LoadAfterSeconds(kAutoRestartTime));
            }
            else {
                KGUIDialog dialog = kGUIHudEvent.ShowDialog(KEnumGUIHudDialog.Failed, 2.0f);
            
                if(dialog != null) {
                    TalreLorHudFailedEvent dialogevt = dialog.GetComponent<TalreLorHudFailedEvent>();
                
                    if(dialogevt != null) {
                        if(!IsNext()) {
                            dialogevt.DisableNextButton(true);
                        }

                        dialogevt.ShowMessage(GetMessage(KEnumLevelStates.Failed));
                    }
                }
            }
        }
    }

    private IEnumerator LoadAfterSeconds(float delay) {
        // WaitForSeconds runs on scaled time, so while timeScale is 0 the reload does not happen.
        yield return new WaitForSeconds(delay);

        KApplication.kInstance.LoadScene(Application.loadedLevelName);
    }

    public override void OnLevelCompleteInit() {
        base.OnLevelCompleteInit();
        
        // Writes the final time to the HUD directly, bypassing the 0.02 threshold in Update so the
        // last value shown matches the time that gets recorded.
        if(kGUIHudEvent != null) {
            kGUIHudEvent.SetTime(kLevelRoundedTime);
        }
    }

    public override void OnLevelCompleted() {
        base.OnLevelCompleted();

        // Nothing is saved unless both the HUD and the application are available; the record
        // update, the unlocks and the dialogs all sit inside this check.
        if(kGUIHudEvent != null && KApplication.kInstance.IsValid()) {
            // Cleared on each completion so that flags from an earlier completion are not carried
            // over.
            kIsNewGradeDetected = false;
            kIsNewBestTimeDetected = false;
            
            bool isAchievementUpdated = false;

            int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
            int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
            
            // The record for the level just finished. When it is null, nothing is saved and no
            // dialog is shown.
            KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);
            
            if(gameinfo != null) {
                // Only a playing or already completed record is updated; a record that is still
                // locked or only unlocked is left alone.
                if(gameinfo.IsPlaying() || gameinfo.IsCompleted()) {
                    gameinfo.SetState(KEnumLevelSaveGameState.K_COMPLETED);
                    gameinfo.SetTime(kLevelRoundedTime);

                    // A negative stored best time means none has been recorded yet, so the first
                    // completion always becomes the best time.
                    if(gameinfo.GetBestTime() < 0) {
                        gameinfo.SetBestTime(kLevelRoundedTime);
                        OnNewBestTime(kLevelRoundedTime);
                        isAchievementUpdated = true;
                        kIsNewBestTimeDetected = true;
                    }
                    else if(kLevelRoundedTime < gameinfo.GetBestTime()) {
                        // Reached only when the time is strictly lower than the stored best; an
                        // equal time does not count as a new record.
                        gameinfo.SetBestTime(kLevelRoundedTime);
                        OnNewBestTime(kLevelRoundedTime);
                        isAchievementUpdated = true;
                        kIsNewBestTimeDetected = true;
                    }

                    // Rank 0 is the best. A time within calculatedTime gives rank 0, and each
                    // further gradeFactor seconds drops one rank, down to 3. With calculatedTime
                    // 30 and gradeFactor 5, a time of 28 gives 0, 33 gives 1, 38 gives 2 and 41
                    // gives 3.
                    int rank = 3;
                    float time = kLevelRoundedTime;
                    float calculatedTime = gameinfo.GetCalculatedTime();
                    float gradeFactor = gameinfo.GetGradeFactor();

                    if(time <= calculatedTime) {
                        rank = 0;
                    }
                    else if(time > calculatedTime && time <= calculatedTime + 1.0f * gradeFactor) {
                        rank = 1;
                    }
                    else if(time > calculatedTime + 1.0f * gradeFactor && time <= calculatedTime + 2.0f * gradeFactor) {
                        rank = 2;
                    }
                    else if(time > calculatedTime + 2.0f * gradeFactor) {
                        rank = 3;
                    }

                    // The stored rank can only improve. With 2 stored, a new 1 is saved and
                    // flagged as a new grade, while a 3 is ignored. A stored -1 means no rank yet,
                    // and the first rank is then saved without setting the new-grade flag.
                    if(rank >= 0 && rank < gameinfo.GetRank()) {
                        gameinfo.SetRank(rank);
                        kIsNewGradeDetected = true;
                    }
                    else if(gameinfo.GetRank() == -1) {
                        gameinfo.SetRank(rank);
                    }
                    
                    // A card picked during this run is made permanent: item 0 of the record is
                    // set, and the environment count Keys goes up by one.
                    if(KApplication.kInstance.GetEnvironment().GetBool("MemoryCard")) {
                        gameinfo.SetLevelItem(0, true);

                        int numberOfKeys = KApplication.kInstance.GetEnvironment().GetInterger("Keys");

                        numberOfKeys ++;

                        KApplication.kInstance.GetEnvironment().SetInteger("Keys", numberOfKeys);
                    }

                    // Sublevels come in groups of three: a is the group index and b the position
                    // within the group. Finishing the last sublevel of a group (b == 2) in groups
                    // 0 to 3 unlocks the next three. For example, subLevel 5 gives a = 1 and b = 2
                    // and unlocks 6, 7 and 8, while subLevel 14 gives a = 4 and unlocks nothing
                    // here.
                    int a = subLevel / 3;
                    int b = subLevel % 3;

                    if(a < 4 && b == 2) {
                        for(int i = 0; i < 3; i ++) {
                            int sb = subLevel + 1 + i;
                            
                            KLevelSaveGameInfo gman = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, sb);
                            
                            if(gman != null) {
                                // Only locked records are raised to unlocked, so playing or
                                // completed ones keep their state; missing records are skipped.
                                if(gman.GetState() == KEnumLevelSaveGameState.K_LOCKED) {
                                    gman.SetState(KEnumLevelSaveGameState.K_UNLOCKED);
                                }
                            }
                        }
                    }
                    
                    // Unlocks the next main level once every sublevel except the last is reachable
                    // and exactly five of the third-in-group sublevels are completed.
                    KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();

                    if(user != null) {
                        int levelCount = user.GetInfo().GetLevelOf(mainLevel).GetLevelCount();
                        int completeCount = 0;
                        
                        // Counts the sublevels from 0 to levelCount - 2 that are unlocked, playing
                        // or completed; the last sublevel is left out.
                        for(int i = 0; i < levelCount - 1; i ++) {
                            KLevelSaveGameInfo gman = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, i);
                            
                            if(gman != null) {
                                if(gman.IsUnlocked() || gman.IsPlaying() || gman.IsCompleted()) {
                                    completeCount ++;
                                }
                            }
                        }
                        
                        int specialLevelComplete = 0;
                        
                        // Visits 2, 5, 8 and so on while below levelCount - 1. With levelCount 16
                        // that is 2, 5, 8, 11 and 14, so at most five can be counted.
                        for(int i = 2; i < levelCount - 1; i += 3) {
                            KLevelSaveGameInfo gman = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, i);
                            
                            if(gman != null && gman.IsCompleted()) {
                                specialLevelComplete ++;
                            }
                        }
                        
                        // Only a next main level that is currently locked is changed. It becomes
                        // unlocked, together with its first three sublevels.
                        if(completeCount == levelCount - 1 && specialLevelComplete == 5) {
                            KLevelSaveLevel level = user.GetInfo().GetLevelOf(mainLevel + 1);
                            
                            if(level != null) {
                                if(level.GetState() == KEnumLevelSaveGameState.K_LOCKED) {
                                    level.SetState(KEnumLevelSaveGameState.K_UNLOCKED);
                                    
                                    // Unlocks sublevels 0, 1 and 2 of the new main level, which
                                    // make up its first group of three.
                                    for(int i = 0; i < 3; i ++) {
                                        KLevelSaveSubLevel sublevel = level.GetSubLevelOf(i);
                                        
                                        if(sublevel != null) {
                                            sublevel.GetGameInfo().SetState(KEnumLevelSaveGameState.K_UNLOCKED);
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // When sublevels 0 to levelCount - 2 are all completed, the final sublevel
                    // levelCount - 1 is unlocked if it is still locked; with levelCount 16,
                    // completing 0 to 14 opens 15. This check counts completed sublevels, while
                    // the main-level check above counts reachable ones.
                    if(user != null) {
                        int levelCount = user.GetInfo().GetLevelOf(mainLevel).GetLevelCount();
                        int comCount = 0;
                        
                        for(int i = 0; i < levelCount - 1; i ++) {
                            KLevelSaveGameInfo com = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, i);
                            
                            if(com != null) {
                                if(com.IsCompleted()) {
                                    comCount ++;
                                }
                            }
                        }
                        
                        if(comCount == levelCount - 1) {
                            KLevelSaveGameInfo com = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, levelCount - 1);
                            
                            if(com != null && com.IsLocked()) {
                                com.SetState(KEnumLevelSaveGameState.K_UNLOCKED);
                            }
                        }
                    }

                    // The HUD is disabled before either dialog appears.
                    kGUIHudEvent.Disable();
                    
                    KAchievementSystem achievement = KApplication.kInstance.GetAchievement();
                    // A missing achievement system counts as no achievement unlocked, and without a
                    // message dialog the complete dialog is shown directly.
                    List<KAchievement> acs = achievement != null ? achievement.UpdateRules() : new List<KAchievement>();
                    // The toast path needs at least one returned achievement and a message dialog;
                    // otherwise the completion dialog is shown straight away.
                    bool isAchievementUnlocked = acs.Count > 0 && kAchievementDialog != null ? true : false;;
                    
                    if(isAchievementUnlocked) {
                        string title = string.Empty;
                        // Joins at most two titles with And, then appends an ellipsis when there
                        // are more; titles A, B and C give A And B ... ShowAchievementDialog then
                        // keeps only the first 33 characters.
                        int aind = acs.Count;

                        if(aind >= 2) {
                            aind = 2;
                        }

                        for(int i = 0; i < aind; i ++) {
                            title += acs[i].kTitle;

                            if(i < aind - 1) {
                                title += " And ";
                            }
                        }

                        if(acs.Count > 2) {
                            title += " ...";
                        }

                        // The plural heading is used whenever more than one achievement was
                        // returned, including when exactly two are named.
                        string _mess = acs.Count > 1 ? "Achievements Unlocked" : "Achievement Unlocked";

                        // Request id 1 makes OnDialogHide open the completion dialog once the
                        // toast hides, so the two dialogs follow one another.
                        ShowAchievementDialog(_mess, title, 4.0f, 1);
                    } 
                    else {
                        // With no toast, the completion dialog gets a wait of 1.0; after a toast,
                        // OnDialogHide passes 0.1.
                        ShowCompleteDialog(gameinfo, 1.0f);
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Shows a toast with no hide callback. Setting request id -1 and a null OnDialogHideEvent
    /// clears anything an earlier four-argument call set. The message is cut to 33 characters, so a
    /// 40-character title keeps its first 33, and a null message throws on Length. The HUD position
    /// is read, so kGUIHudEvent must be set whenever kAchievementDialog is.
    /// </summary>
    public void ShowAchievementDialog(string title, string message, float waittime) {
        int _c = message.Length;

        _c = _c >= 33 ? 33 : _c;

        message = message.Substring(0, _c);

        if(kAchievementDialog != null) {
            Vector3 pos = kGUIHudEvent.transform.position;

            pos.z = 1;

            kAchievementDialog.ShowToast(pos, title, message, waittime);
            kAchievementDialog.SetRequestId(-1);
            kAchievementDialog.SetExtraData(null);
            kAchievementDialog.OnDialogHideEvent = null;
        }
    }
    
    /// <summary>
    /// Same toast as the three-argument overload, but the given id is stored on the dialog and
    /// OnDialogHide is attached, receiving that id when the toast hides.
    /// </summary>
    public void ShowAchievementDialog(string title, string message, float waittime, int id) {
        int _c = message.Length;

        _c = _c >= 33 ? 33 : _c;

        message = message.Substring(0, _c);

        if(kAchievementDialog != null) {
            Vector3 pos = kGUIHudEvent.transform.position;

            pos.z = 1;

            kAchievementDialog.ShowToast(pos, title, message, waittime);
            kAchievementDialog.SetRequestId(id);
            kAchievementDialog.SetExtraData(null);
            kAchievementDialog.OnDialogHideEvent = new KGUIMessageDialog.KGUIMessageDialogOnShow(OnDialogHide);
        }
    }

    /// <summary>
    /// Only request id 1, set by OnLevelCompleted, leads on to the completion dialog. The record is
    /// looked up again from MainLevel and SubLevel rather than being passed along.
    /// </summary>
    protected void OnDialogHide(int id, KGUIMessageDialogExtraData data) {
        if(id == 1 && KApplication.kInstance.IsValid()) {
            int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
            int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
            
            KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);

            ShowCompleteDialog(gameinfo, 0.1f);
        }
    }

    /// <summary>
    /// Hides the toast; a null dialog is ignored.
    /// </summary>
    public void HideAchievementDialog() {
        if(kAchievementDialog != null) {
            kAchievementDialog.HideToast();
        }
    }

    /// <summary>
    /// Stops the music, opens the HUD's completion dialog and fills it from the saved record, using
    /// the new-grade and new-best-time flags from OnLevelCompleted. It needs kGUIHudEvent to be
    /// set, and a non-null gameinfo whenever the dialog has a TalreLorHudFinishedEvent.
    /// </summary>
    private void ShowCompleteDialog(KLevelSaveGameInfo gameinfo, float waittime) {
        if(KApplication.kInstance.IsValid()) {
            KApplication.kInstance.StopMusic(true);
        }

        KGUIDialog dialog = kGUIHudEvent.ShowDialog(KEnumGUIHudDialog.Complete, waittime);
    
        if(dialog != null) {
            TalreLorHudFinishedEvent dialogevt = dialog.GetComponent<TalreLorHudFinishedEvent>();
        
            if(dialogevt != null) {
                // The next button is disabled whenever IsNext finds no playable next level.
                if(!IsNext()) {
                    dialogevt.DisableNextButton(true);
                }

                dialogevt.ShowStar(gameinfo.GetStar());
                dialogevt.ShowRank(gameinfo.GetRank(), kIsNewGradeDetected);
                dialogevt.ShowTime(gameinfo.GetTime(), gameinfo.GetBestTime(), kIsNewBestTimeDetected);
                dialogevt.ShowTries(gameinfo.GetTries());

                // The first time every sublevel of every main level is completed while isFinished
                // is still 0, isFinished becomes 1, the dialog's buttons are disabled and the end
                // scene loads after 3 seconds. Later completions skip this because isFinished is
                // then 1.
                if(IsCompleteAll() && KApplication.kInstance.GetEnvironment().GetInterger("isFinished") == 0) {
                    KApplication.kInstance.GetEnvironment().SetInteger("isFinished", 1);

                    if(dialog != null) {
                        dialogevt.DisableAllButton(true);
                    }
                    
                    StartCoroutine(ShowEndSceneAftersomeTime(3.0f));
                }
            }
        }
    }

    private IEnumerator ShowEndSceneAftersomeTime(float waittime) {
        yield return new WaitForSeconds(waittime);

        // The preloader is shown before the scene load when Start found one.
        if(kPreLoader != null) {
            kPreLoader.Show();
        }

        KApplication.kInstance.LoadScene("GameEndScene", 2.0f);
    }

    /// <summary>
    /// Returns false at the first record that is not completed, and false when there is no user.
    /// Missing records are skipped, so they do not block a true result. A user with no main levels
    /// gives true.
    /// </summary>
    protected bool IsCompleteAll() {
        KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();

        if(user != null) {
            int mainlevelCount = user.GetInfo().GetLevelCount();

            for(int j = 0; j < mainlevelCount; j ++) {
                int levelCount = user.GetInfo().GetLevelOf(j).GetLevelCount();

                for(int k = 0; k < levelCount; k ++) {
                    KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(j, k);
                    
                    if(gameinfo != null) {
                        if(!gameinfo.IsCompleted()) {
                            return false;
                        }
                    }
                }
            }
        }
        else {
            return false;
        }

        return true;
    }

    private IEnumerator ShowCompleteDialogAftersomeTime(KLevelSaveGameInfo gameinfo, float waittime) {
        yield return new WaitForSeconds(waittime);
        
        KGUIDialog dialog = kGUIHudEvent.ShowDialog(KEnumGUIHudDialog.Complete, waittime);
        
        if(dialog != null) {
            TalreLorHudFinishedEvent dialogevt = dialog.GetComponent<TalreLorHudFinishedEvent>();
            
            if(dialogevt != null) {
                if(!IsNext()) {
                    dialogevt.DisableNextButton(true);
                }
                
                dialogevt.ShowStar(gameinfo.GetStar());
                dialogevt.ShowRank(gameinfo.GetRank(), false);
                dialogevt.ShowTime(gameinfo.GetTime(), gameinfo.GetBestTime(), false);
                dialogevt.ShowTries(gameinfo.GetTries());

            }
        }
        
        yield return null;
    }

    public override void OnLevelPause() {
        base.OnLevelPause();

        // Opens the pause dialog, freezes scaled time (Time.deltaTime, physics steps and
        // WaitForSeconds) and stops the music with false; OnLevelResume reverses the time and
        // music changes.
        if(kGUIHudEvent != null) {
            kGUIHudEvent.ShowDialog(KEnumGUIHudDialog.Pause);
        }

        Time.timeScale = 0.0f;

        if(KApplication.kInstance.IsValid()) {
            KApplication.kInstance.StopMusic(false);
        }
    }

    public override void OnLevelResume() {
        base.OnLevelResume();

        // Restores normal time and resumes the music stopped by OnLevelPause.
        Time.timeScale = 1.0f;

        if(KApplication.kInstance.IsValid()) {
            KApplication.kInstance.PlayMusic(false);
        }
    }

    public override void OnLevelRestart() {
        base.OnLevelRestart();

        // Time.timeScale persists across scene loads, so without this a restart from a paused
        // state would carry timeScale 0 into the reloaded level.
        Time.timeScale = 1.0f;
    }

    public override void OnLevelItemPicked(int id) {
        base.OnLevelItemPicked(id);

        // The id is cast to KEnumSimpleSpyLevelItem, and values not listed here do nothing.
        switch((KEnumSimpleSpyLevelItem) id) {
            case KEnumSimpleSpyLevelItem.None:
                break;
            // A memory card only sets the per-run flag. OnLevelCompleted makes it permanent and
            // OnLevelEnter clears it, so a failed run loses it.
            case KEnumSimpleSpyLevelItem.MemoryCard:
                if(KApplication.kInstance.IsValid()) {
                    KApplication.kInstance.GetEnvironment().SetBool("MemoryCard", true);
                }
                
                break;
            // A suicide point is recorded at once as item 1 of the current record, with no state
            // check. Achievement rule 15 is then evaluated, and any result is shown as a 2-second
            // toast. KSuicidePoint calls this on every trigger entry.
            case KEnumSimpleSpyLevelItem.SuicidePoint:
                if(KApplication.kInstance.IsValid()) {
                    int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
                    int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
                    
                    KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);
                    
                    if(gameinfo != null) {
                        gameinfo.SetLevelItem(1, true);
                    }

                    KAchievementSystem achievement = KApplication.kInstance.GetAchievement();

                    if(achievement != null) {
                        KAchievement acd = achievement.UpdateRule(15);
                        
                        if(acd != null) {
                            ShowAchievementDialog("Achievement Unlocked", acd.kTitle, 2.0f);
                        }
                    }
                }
                
                break;
        }
    }

    private void SetLevelItem(int id, bool state) {
        if(KApplication.kInstance.IsValid()) {
            int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
            int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
            
            KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
            
            if(user != null) {
                KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);
                
                if(gameinfo != null) {
                    if(gameinfo.IsUnlocked() || gameinfo.IsPlaying() || gameinfo.IsCompleted()) {
                        gameinfo.SetLevelItem(0, state);
                    }
                }
            }
        }
    }

    /// <summary>
    /// True only when the application is valid, a user and a record exist, the record is unlocked,
    /// playing or completed, and its item slot 0 holds 1.
    /// </summary>
    private bool GetLevelItem(int id) {
        if(KApplication.kInstance.IsValid()) {
            int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
            int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");

            KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();

            if(user != null) {
                KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);

                if(gameinfo != null) {
                    if(gameinfo.IsUnlocked() || gameinfo.IsPlaying() || gameinfo.IsCompleted()) {
                        return gameinfo.GetLevelItem(0) == 1 ? true : false;
                    }
                }
            }
        }

        return false;
    }
    
    /// <summary>
    /// Writes the state only when a user and the record exist; otherwise nothing happens.
    /// </summary>
    private void SetState(int levelid, int sublevelid, KEnumLevelSaveGameState state) {
		KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
		
		if(user != null) {
			KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(levelid, sublevelid);
			
			if(gameinfo != null) {
				gameinfo.SetState(state);
			}
		}
	}
	
	/// <summary>
	/// Returns K_NONE when the application is invalid or when no user or record exists.
	/// </summary>
	private KEnumLevelSaveGameState GetState(int levelid, int sublevelid) {
		if(KApplication.kInstance.IsValid()) {
			KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
			
			if(user != null) {
				KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(levelid, sublevelid);
				
				if(gameinfo != null) {
					return gameinfo.GetState();
				}
			}
		}
		
		return KEnumLevelSaveGameState.K_NONE;
	}

    /// <summary>
    /// Checks the options in order. It loads the next sublevel of this main level when that
    /// sublevel is unlocked, playing or completed. A locked bonus sublevel is passed over in favour
    /// of the next main level's first sublevel. When there is no next sublevel, it moves to the
    /// next main level. Otherwise it loads GameLevelScene. A locked next sublevel that is not a
    /// bonus matches no branch, and nothing is loaded.
    /// </summary>
    public override void LoadNextLevel() {
        int curLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
        int curSubLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");

        KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();

        if(user != null) {
            KLevelSaveSubLevel nextSubLevel = null;

            if(KApplication.kInstance.GetLevelInfo().IsNextSubLevel(curLevel, curSubLevel, out nextSubLevel)) {        
                if(nextSubLevel != null) {
                    if(nextSubLevel.GetState () == KEnumLevelSaveGameState.K_UNLOCKED || nextSubLevel.GetState() == KEnumLevelSaveGameState.K_PLAYING || nextSubLevel.GetState() == KEnumLevelSaveGameState.K_COMPLETED) {
                        // SubLevel is set to curSubLevel + 1, so the next sublevel is taken to be
                        // the adjacent index.
                        KApplication.kInstance.GetEnvironment().SetInteger("SubLevel", curSubLevel + 1);
                        KApplication.kInstance.LoadScene(nextSubLevel.GetSceneInfo().kIndex, 1.0f);
                    }
                    else if(nextSubLevel.GetGameInfo().GetGameType() == KEnumLevelGameType.Bonus) {
                        LoadNextLevel(curLevel, curSubLevel);
                    }
                }
            }
            else if(KApplication.kInstance.GetLevelInfo().IsNextIsLevel(curLevel, curSubLevel)) {
                LoadNextLevel(curLevel, curSubLevel);
            }
            else {
                KApplication.kInstance.LoadScene("GameLevelScene", 1.0f);
            }
        }
    }

    /// <summary>
    /// Enters sublevel 0 of the next main level only when that level's state is K_UNLOCKED, its
    /// first record is unlocked, playing or completed, and its scene info exists. MainLevel and
    /// SubLevel are updated before the scene loads.
    /// </summary>
    private void LoadNextLevel(int level, int sublevel) {
        KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
        
        if(user != null) {
            KLevelSaveLevel levelInfo = user.GetInfo().GetLevelOf(level + 1);

            if(levelInfo != null && levelInfo.GetState() == KEnumLevelSaveGameState.K_UNLOCKED) {
                KLevelSaveGameInfo gameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(level + 1, 0);
                
                if(gameInfo != null) {
                    if(gameInfo.GetState() == KEnumLevelSaveGameState.K_UNLOCKED || gameInfo.GetState() == KEnumLevelSaveGameState.K_PLAYING || gameInfo.GetState() == KEnumLevelSaveGameState.K_COMPLETED) {
                        KLevelSaveSceneInfo sceneInfo = KApplication.kInstance.GetLevelInfo().GetSceneInfo(level + 1, 0);
                        
                        if(sceneInfo != null) {
                            KApplication.kInstance.GetEnvironment().SetInteger("MainLevel", level + 1);
                            KApplication.kInstance.GetEnvironment().SetInteger("SubLevel", 0);
                            KApplication.kInstance.LoadScene(sceneInfo.kIndex, 1.0f);
                        }
                    }
                }
            }
        }
    }
    
    /// <summary>
    /// Follows the same branches as LoadNextLevel, answering true where that method would move to a
    /// level, apart from the scene-info check in the private overload. When no branch applies,
    /// including a locked next sublevel that is not a bonus, the result comes from the base class.
    /// </summary>
    public override bool IsNext() {
        int curLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
        int curSubLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
        
        KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
        
        if(user != null) {
            KLevelSaveSubLevel nextSubLevel = null;
            
            if(KApplication.kInstance.GetLevelInfo().IsNextSubLevel(curLevel, curSubLevel, out nextSubLevel)) {        
                if(nextSubLevel != null) {
                    if(nextSubLevel.GetState () == KEnumLevelSaveGameState.K_UNLOCKED || nextSubLevel.GetState() == KEnumLevelSaveGameState.K_PLAYING || nextSubLevel.GetState() == KEnumLevelSaveGameState.K_COMPLETED) {
                        return true;
                    }
                    else if(nextSubLevel.GetGameInfo().GetGameType() == KEnumLevelGameType.Bonus) {
                        return IsNextLevel(curLevel, curSubLevel);
                    }
                }
            }
            else if(KApplication.kInstance.GetLevelInfo().IsNextIsLevel(curLevel, curSubLevel)) {
                return IsNextLevel(curLevel, curSubLevel);
            }
        }
        
        return base.IsNext();
    }
    
    /// <summary>
    /// Applies the same conditions as the private LoadNextLevel overload, without its scene-info
    /// check.
    /// </summary>
    private bool IsNextLevel(int level, int sublevel) {
        KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
        
        if(user != null) {
            KLevelSaveLevel levelInfo = user.GetInfo().GetLevelOf(level + 1);
            
            if(levelInfo != null && levelInfo.GetState() == KEnumLevelSaveGameState.K_UNLOCKED) {
                KLevelSaveGameInfo gameInfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(level + 1, 0);
                
                if(gameInfo != null) {
                    if(gameInfo.GetState() == KEnumLevelSaveGameState.K_UNLOCKED || gameInfo.GetState() == KEnumLevelSaveGameState.K_PLAYING || gameInfo.GetState() == KEnumLevelSaveGameState.K_COMPLETED) {
                        return true;
                    }
                }
            }
        }
        
        return false;
    }

    /// <summary>
    /// Adds one try to the current record on each call while the record is not completed, so
    /// entering an unfinished level three times from 0 tries gives 3. Once the level is completed
    /// the count stays fixed, and the completion dialog shows it.
    /// </summary>
    private void TryUntilComplete() {
        if(KApplication.kInstance.IsValid()) {
            int mainLevel = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
            int subLevel = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");

            KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();

            if(user != null) {
                KLevelSaveGameInfo gameinfo = KApplication.kInstance.GetLevelInfo().GetGameInfo(mainLevel, subLevel);

                if(gameinfo != null) {
                    if(!gameinfo.IsCompleted()) {
                        int tries = gameinfo.GetTries();

                        tries ++;

                        gameinfo.SetTries(tries);
                    }
                }
            }
        }
    }
}
