/*
 * Settings screen that binds two toggle buttons to the MusicOn and SoundOn environment flags and
 * saves after every toggle. Escape and button 99 go back through MoveGui(2, 1), and button 2 moves
 * on with MoveGui(2, 3).
 */
using UnityEngine;
using System.Collections.Generic;

public class TalreLorSettingScene : KGUIEvents
{
    const int Music = 0;

    const int Sound = 1;

    KGUIManager kThisManager = null;

    KGUICameraTween kCameraTween = null;

    List<KGUIElement> kGUIToggleButton = new List<KGUIElement>();

    public TalreLorSettingScene()
        : base()
    {
    }

    public void Start()
    {
        kThisManager = this.GetComponent<KGUIManager>();
        kCameraTween = UnityEngine.Object.FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;

        // The toggles are sorted by element id, so index 0 is the music toggle and index 1 the
        // sound toggle, matching the Music and Sound constants. At least two toggle children are
        // expected.
        kGUIToggleButton.AddRange(this.GetComponentsInChildren<KGUIToggleButton>());
        kGUIToggleButton.Sort(new SortGUIElementIDByAccending());
        (kGUIToggleButton[0] as KGUIToggleButton).kToggleState = KApplication.kInstance.GetEnvironment().GetBool("MusicOn");
        (kGUIToggleButton[1] as KGUIToggleButton).kToggleState = KApplication.kInstance.GetEnvironment().GetBool("SoundOn");
    }

    protected void Update()
    {
        if (kThisManager != null && kThisManager.kIsFocus)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                kThisManager.kIsFocus = false;
                kCameraTween.FadeOutCamera(1.0f);
                kCameraTween.MoveGui(2, 1);
            }
        }
    }

    public override void OnButtonPressed(int buttonid)
    {
    }

    public override void OnButtonReleased(int buttonid)
    {
        if (buttonid == 99)//close
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(2, 1);
        }else if(buttonid == 2)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(2, 3);
        }
    }
    public override void OnToggle(int buttonid, bool state)
    {
        if (buttonid == Music)
        {
            // Music on means unmuted, so turning the toggle off mutes, stops the music and stores
            // false.
            KApplication.kInstance.SetMute(!state);
            if (state)
            {
                KApplication.kInstance.PlayMusic(false);
            }
            else
            {
                KApplication.kInstance.StopMusic(false);
            }

            KApplication.kInstance.GetEnvironment().SetBool("MusicOn", state);
        }
        else if (buttonid == Sound)
        {
            KApplication.kInstance.GetEnvironment().SetBool("SoundOn", state);

        }

        // Save runs after every toggle, including one whose id matches neither Music nor Sound.
        KApplication.kInstance.Save();
    }
}
