/*
 * Sub-level selection screen for the main level stored in the MainLevel environment value. Start
 * picks the swipe page from the last SubLevel and collects the level buttons sorted by id. It then
 * writes placeholder numbers and grades, which LoadLevel overwrites with save data; LoadLevel also
 * disables the buttons of locked sub-levels. Releasing a level button loads that sub-level's scene
 * and records its index in SubLevel, while releasing the disabled button 15 can show an unlock
 * message. Escape and button 99 go back to screen 0.
 */
using UnityEngine;
using System.Collections.Generic;
using KEnums;

public class TalreLorSubLevelScene : KGUIEvents
{
    KGUIManager kThisManager = null;

    KSwipeControList kSwipeControl = null;

    List<KGUIElement> kLevelButtons = new List<KGUIElement>();

    KGUICameraTween kCameraTween = null;

    /// <summary>
    /// True once a sub-level load has begun; from then on Escape and further button releases do
    /// nothing.
    /// </summary>
    bool kPreLoaded = false;

    protected KGUIPreLoader kPreLoader = null;

    private KGUIMessageDialog kGUIMessageDialog = null;

    private KGUIBackground kGUIBackground = null;

    public TalreLorSubLevelScene()
        : base()
    {

    }
    
    protected void Awake()
    {
        kPreLoader = UnityEngine.Object.FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
        kThisManager = this.GetComponent<KGUIManager>();
        kGUIBackground = UnityEngine.Object.FindObjectOfType(typeof(KGUIBackground)) as KGUIBackground;
    }

    public void Start()
    {
        kGUIMessageDialog = UnityEngine.Object.FindObjectOfType(typeof(KGUIMessageDialog)) as KGUIMessageDialog;
        kSwipeControl = this.GetComponentInChildren<KSwipeControList>();
        int index = KApplication.kInstance.GetEnvironment().GetInterger("SubLevel");
        // SubLevel values below 8, including -1, reset the swipe list to page 0, and values of 8
        // or more reset it to page 1. For example, SubLevel 10 opens on page 1.
        if (index == -1 || index < 8)
        {
            if (kSwipeControl != null)
            {
                kSwipeControl.ResetControl(0);
            }
        }
        else if (index >= 8)
        {
            if (kSwipeControl != null)
            {
                kSwipeControl.ResetControl(1);
            }
        }

        kLevelButtons.AddRange(this.GetComponentsInChildren<KGUIListItemButton>());
        kLevelButtons.Sort(new SortGUIElementIDByAccending());

        kCameraTween = UnityEngine.Object.FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
        kPreLoaded = false;

        // Buttons are numbered from 1 with grade -1, so they stay labelled even when LoadLevel
        // finds no user or a MainLevel of -1 and returns without changing them.
        for (int i = 0; i < kLevelButtons.Count; i++)
        {
            KGUISubLevelInfo info = kLevelButtons[i].GetComponent<KGUISubLevelInfo>();
            if (info != null)
            {
                info.SetIndex(i + 1);
                info.SetGrade(-1);
            }
        }

        LoadLevel();
    }

    protected void Update()
    {
        if (kThisManager != null && kPreLoaded == false)
        {
            if (kThisManager.kIsFocus && Input.GetKeyDown(KeyCode.Escape))
            {
                kThisManager.kIsFocus = false;
                kCameraTween.MoveGui(1, 0);
                kCameraTween.FadeOutCamera(1.0f);
                if (kSwipeControl != null)
                {
                    kSwipeControl.ResetControl();
                }
            }
        }
    }

    public void LoadLevel()
    {
        int mainIndex = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
        if(mainIndex != -1)
        {
            KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
            if(user != null)
            {
                for(int i = 0 ; i < kLevelButtons.Count ; i ++)
                {
                    // Button i maps to sub-level i of the current main level, so the order of the
                    // sorted buttons must match the order of the saved sub-levels.
                    KLevelSaveSubLevel subLevelInfo = user.GetInfo().GetLevelOf(mainIndex).GetSubLevelOf(i);
               
                    KGUISubLevelInfo info = kLevelButtons[i].GetComponent<KGUISubLevelInfo>();
                    if (info != null)
                    {
                        info.SetIndex(i + 1);
                        info.SetGrade(subLevelInfo.GetGameInfo().GetRank());
                        // The key shows only when the Key special item count is exactly 1.
                        bool isUnlocked = (subLevelInfo.GetGameInfo().GetLevelItem((int)KEnumSpecialItem.Key) == 1) ? true : false;
                        info.SetKey(isUnlocked);
                    }

                    // Locked sub-levels become disabled buttons and every other state enables the
                    // button; InitElements then refreshes the button with these values.
                    if (subLevelInfo.GetState() == KEnumLevelSaveGameState.K_LOCKED)
                    {
                        kLevelButtons[i].kIsDiabled = true;
                    }
                    else
                    {
                        kLevelButtons[i].kIsDiabled = false;
                    }

                    kLevelButtons[i].InitElements();
                }
            }
        }
    }

    public override void OnButtonPressed(int buttonid)
    { 
    }

    /// <summary>
    /// Only the disabled button with id 15 is handled. With a valid application, it shows the
    /// unlock message when that sub-level's game info reports locked; without one, it always shows
    /// the message.
    /// </summary>
    public override void OnDisableButtonReleased(int buttonid)
    {
        if (buttonid == 15)
        {
            if (KApplication.kInstance.IsValid())
            {
                KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
                if (user != null)
                {
                    int mainIndex = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
                    if (mainIndex != -1)
                    {
                        KLevelSaveGameInfo gameInfo = user.GetInfo().GetLevelOf(mainIndex).GetSubLevelOf(buttonid).GetGameInfo();
                        if (gameInfo != null)
                        {
                            bool isLocked = gameInfo.IsLocked();
                            if (isLocked)
                            {
                                ShowUnlockMessage();
                            }
                        }
                    }
                }
            }
            else
            {
                ShowUnlockMessage();
            }
        }
    }

    /// <summary>
    /// The message appears only while this screen has focus. Request id 1000 tags it for
    /// OnDialogEvent, which takes no action for its OK button.
    /// </summary>
    protected void ShowUnlockMessage()
    {
        if (kThisManager != null && kThisManager.kIsFocus)
        {
            KGUIMessageDialog dialog = ShowMessageDialog(kThisManager, "Message", "Clear all 15 levels\n to unlock this level", KEnumGUIMessageDialog.Ok, -5.0f);
            if (dialog != null)
            {
                dialog.SetMessageFontSize(0.15f);
                dialog.SetRequestId(1000);
                dialog.OnButtonReleasedEvent = OnDialogEvent;
            }
        }
    }

    /// <summary>
    /// Reuses the dialog found in Start: it reparents the dialog and shows it at this object's x
    /// and y with the given z. Returns null when the scene has no dialog.
    /// </summary>
    public KGUIMessageDialog ShowMessageDialog(KGUIManager parent, string title, string message, KEnumGUIMessageDialog type, float depth = -1.0f)
    {
        if (kGUIMessageDialog != null)
        {
            Vector3 pos = this.transform.position;
            pos.z = depth;
            kGUIMessageDialog.SetParent(parent);
            kGUIMessageDialog.ShowDialog(pos, title, message, type);
            return kGUIMessageDialog;
        }
        return null;
    }

    void OnDialogEvent(int buttonId, int requestId, KGUIMessageDialogExtraData data)
    {
        if (requestId == 1000)
        {
            if (buttonId == 0)
            {
            }
        }
    }

    public override void OnButtonReleased(int buttonid)
    {
        if (kPreLoaded)
            return;

        // Close goes back to screen 0 and resets the swipe list, just as Escape does.
        if (buttonid == 99)//close
        {
            kCameraTween.MoveGui(1, 0);
            kCameraTween.FadeOutCamera(1.0f);
            if (kSwipeControl != null)
            {
                kSwipeControl.ResetControl();
            }
        }
        else if (buttonid >= 0 && buttonid < kLevelButtons.Count)
        {
            // Any id from 0 to the button count minus 1 selects a sub-level; ids outside that
            // range, other than 99, are ignored.
            if (KApplication.kInstance.IsValid())
            {
                KLevelUser user = KApplication.kInstance.GetLevelInfo().GetUser();
                if (user != null)
                {
                    int mainIndex = KApplication.kInstance.GetEnvironment().GetInterger("MainLevel");
                    if (mainIndex != -1)
                    {
                        KLevelSaveSceneInfo sceneInfo = user.GetInfo().GetLevelOf(mainIndex).GetSubLevelOf(buttonid).GetSceneInfo();
                        // Only runs when the save has scene info for the sub-level. Music stops,
                        // loading is latched, the background switches to state 0 and the preloader
                        // shows. SubLevel is stored for Start to read the next time this screen is
                        // built, and the scene at sceneInfo.kIndex loads with 1.0 as the second
                        // argument.
                        if (sceneInfo != null)
                        {
                            KApplication.kInstance.StopMusic(true);
                            kPreLoaded = true;
                            if (kGUIBackground != null)
                            {
                                kGUIBackground.SetState("state", 0);
                            }

                            if (kPreLoader != null)
                            {
                                kPreLoader.Show();
                            }
                            
                            KApplication.kInstance.GetEnvironment().SetInteger("SubLevel", buttonid);
                            KApplication.kInstance.LoadScene(sceneInfo.kIndex, 1.0f);
                        }
                    }
                }
            }
        }
    }
}
