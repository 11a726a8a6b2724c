/*
 * Handles the main screen's buttons and back key. While this screen has focus, Escape opens a
 * yes/no quit dialog tagged with request 1, and OnDialogEvent quits when button 0 is chosen.
 * Button 0 shows the preloader and loads kNextSceneToLoad, buttons 1 and 2 fade and tween to other
 * GUI screens, and buttons 3 and 4 open web pages. Start resets MainLevel and SubLevel to 0 before
 * any level is picked.
 */
using UnityEngine;

public class TalreLorMainScene : KGUIEvents
{
    const int _GAME_EXIT_YES = 1;

    const int _GAME_EXIT_NO = 0;

    KGUIPreLoader kPreloader = null;

    /// <summary>
    /// Set once a scene load begins; it blocks every later button release so the load cannot be
    /// started twice.
    /// </summary>
    bool kPreLoaded = false;

    KGUIManager kThisManager = null;

    KGUICameraTween kCameraTween = null;

    KGUIMessageDialog kGUIMessageDialog = null;

    public string kNextSceneToLoad = "none";

    public TalreLorMainScene()
        : base()
    {

    }

	public void Start () 
    {
        KApplication.kInstance.GetEnvironment().SetInteger("MainLevel", 0);
        KApplication.kInstance.GetEnvironment().SetInteger("SubLevel", 0);
        kThisManager = this.GetComponent<KGUIManager>();
        kCameraTween = UnityEngine.Object.FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
        kGUIMessageDialog = UnityEngine.Object.FindObjectOfType(typeof(KGUIMessageDialog)) as KGUIMessageDialog;
        kPreloader = UnityEngine.Object.FindObjectOfType(typeof(KGUIPreLoader)) as KGUIPreLoader;
        kPreLoaded = false;
    }

    protected void Update()
    {
        if (kThisManager != null && kThisManager.kIsFocus)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The dialog appears at this object's x and y with z -5. Request id 1 lets
                // OnDialogEvent tell this quit prompt apart from other dialogs.
                KGUIMessageDialog dialog = ShowMessageDialog(kThisManager, "Message", "Quit the game?", KEnumGUIMessageDialog.YesOrNo, -5.0f);
                if (dialog != null)
                {
                    dialog.SetMessageFontSize(0.2f);
                    dialog.SetRequestId(1);
                    dialog.OnButtonReleasedEvent = OnDialogEvent;
                }
            }
        }
    }

    public override void OnButtonPressed(int buttonid)
    {
    }

    public override void OnButtonReleased(int buttonid)
    {
        if (kPreLoaded)
            return;

        if (buttonid == 0)
        {
            kPreLoaded = true;
            if (kPreloader != null)
            {
                kPreloader.Show();
            }

            KApplication.kInstance.LoadScene(kNextSceneToLoad);
        }
        else if (buttonid == 1)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(0, 4);
        }
        else if (buttonid == 2)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(0, 1);
        }
        else if (buttonid == 3)
        {
            Application.OpenURL("http://www.facebook.com/examplestudio");
        }
        else if (buttonid == 4)
        {
            Application.OpenURL("http://twitter.com/examplestudio");
        }
    }

    /// <summary>
    /// Reuses the one dialog found in Start: it reparents the dialog to the given manager and shows
    /// it at this object's position with the given z. Returns null when the scene has no dialog.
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
        if (requestId == 1)
        {
            if (buttonId == 0)
            {
                // Quits through the application wrapper when it is valid, otherwise directly
                // through Unity's Application.Quit.
                if (KApplication.kInstance.IsValid())
                {
                    KApplication.kInstance.Quit();
                }
                else
                {
                    Application.Quit();
                }
                
                if (kPreloader != null)
                {
                    kPreloader.Show();
                }
            }
        }
    }
}
