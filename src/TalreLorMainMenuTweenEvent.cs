/*
 * Sets up the main menu scene and handles its camera tweens. Start resets the time scale to 1 and
 * fades the camera in on indices 0, 0. When fromWhat is 0, which the logo scene writes, it may
 * start a sign-in; when fromWhat is 0 or 7, it fades to the UI music. It then writes 1 to
 * fromWhat. The tween callbacks move focus and the shared background between screens, as the level
 * scene's handler does, but with this scene's own table of background states.
 */
using UnityEngine;

public class TalreLorMainMenuTweenEvent : KTweenManagerEvent
{
    KGUICameraTween kCameraTween = null;

    KGUIBackground kGUIBackground = null;

    MeshRenderer kFadeObject = null;
    
    public TalreLorMainMenuTweenEvent()
        : base()
    {

    }

	public void Start () 
    {
        // Tweens and timed waits in this scene depend on a time scale of 1, and an earlier scene
        // may have left it at a different value.
        Time.timeScale = 1.0f;
        // Requires a child named fadeobject with a MeshRenderer; QuickFade uses it.
        kFadeObject = transform.FindChild("fadeobject").GetComponent<MeshRenderer>();
        kGUIBackground = UnityEngine.Object.FindObjectOfType(typeof(KGUIBackground)) as KGUIBackground;

        kCameraTween = this.GetComponent<KGUICameraTween>();
        if (kCameraTween != null)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(0, 0);
        }

        int fromWhat = KApplication.kInstance.GetEnvironment().GetInterger("fromWhat");
        if (fromWhat == 0)
        {
            if (KApplication.kInstance.IsValid())
            {
                int signInOnProgress = KApplication.kInstance.GetEnvironment().GetInterger("AndroidSignIn");
                int count = KApplication.kInstance.GetEnvironment().GetInterger("SignInTry");
                if (!KApplication.kInstance.IsSignedIn())
                {
                    // Sign-in runs when the SignInTry count is at least -2 or AndroidSignIn is 1.
                    // For example, a count of -3 with AndroidSignIn 0 skips it, while a count of 0
                    // starts it.
                    if (count >= -2 || signInOnProgress == 1)
                    {
                        KApplication.kInstance.SignIn(true);
                    }
                }
            }
        }

        if (fromWhat == 7 || fromWhat == 0)
        {
            if (KApplication.kInstance.IsValid())
            {
                KApplication.kInstance.FadeMusic("uimusic");
            }
        }

        KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 1);//current scene is mainmenu
	}

    /// <summary>
    /// Turns the fade renderer on and sets its material to opaque white in one step, with no tween.
    /// </summary>
    void QuickFade()
    {
        if (kFadeObject != null)
        {
            kFadeObject.enabled = true;
            kFadeObject.material.color = new Color(1.0f, 1.0f, 1.0f, 1.0f);
        }
    }

    public override void OnTweenStart(KTweenObject tweenObject)
    {
        if (kCameraTween != null && tweenObject != null)
        {
            KEnumTweenObject tween = tweenObject.GetTweenType();
            if (tween == KEnumTweenObject.K_TWEEN_CAMERA)
            {
                KCameraTweenObject obj = (tweenObject as KCameraTweenObject);
                if (obj != null)
                {
                    KGUIManager manager = kCameraTween.GetGUIManager(obj.kStartSceneIndex);
                    if (manager != null)
                    {
                        manager.kIsFocus = false;
                    }
                }

                OnBackgroundEvent(obj.kEndSceneIndex);
            }
        }
    }

    void OnBackgroundEvent(int index)
    {
        if (kGUIBackground != null)
        {
            KGUIManager manager = kCameraTween.GetGUIManager(index);
            Vector3 pos = manager.transform.position;
            pos.z = -2.0f;
            kGUIBackground.transform.position = pos;
            // Screens 0 to 2 use background state 1 and screens 3 to 6 use state 2; any other
            // index only moves the background.
            if (index == 0 || index == 1 || index == 2)
            {
                kGUIBackground.SetState("state", 1);
            }
            else if (index == 4)
            {
                kGUIBackground.SetState("state", 2);
            }
            else if (index == 3)
            {
                kGUIBackground.SetState("state", 2);
            }
            else if (index == 5)
            {
                kGUIBackground.SetState("state", 2);
            }
            else if (index == 6)
            {
                kGUIBackground.SetState("state", 2);
            }
        }
    }

    public override void OnTweenEnd(KTweenObject tweenObject)
    {
        if (kCameraTween != null && tweenObject != null)
        {
            KEnumTweenObject tween = tweenObject.GetTweenType();
            if (tween == KEnumTweenObject.K_TWEEN_CAMERA_FADE)
            {
                KGUIManager manager = kCameraTween.GetGUIManager();
                if (manager != null)
                {
                    manager.kIsFocus = true;
                }
            }
        }
    }
}
