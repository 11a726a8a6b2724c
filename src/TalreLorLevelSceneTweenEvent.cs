/*
 * Drives camera tweens for the level scene's GUI screens. On Start it picks how to fade in from
 * the fromWhat environment value, then writes 2 to fromWhat so the next scene can tell where it
 * came from. When a camera tween starts, the source screen loses focus and the shared background
 * moves to the destination screen. When a fade tween ends, the current screen's manager gets focus
 * back.
 */
using UnityEngine;

public class TalreLorLevelSceneTweenEvent : KTweenManagerEvent
{
    KGUICameraTween kCameraTween = null;

    KGUIBackground kGUIBackground = null;

    public TalreLorLevelSceneTweenEvent()
        : base()
    {

    }

    private void Awake()
    {
    }

    public void Start()
    {
        kGUIBackground = UnityEngine.Object.FindObjectOfType(typeof(KGUIBackground)) as KGUIBackground;

        kCameraTween = this.GetComponent<KGUICameraTween>();

        int fromWhat = KApplication.kInstance.GetEnvironment().GetInterger("fromWhat");

        // The main menu scene writes 1 to fromWhat. For 1 and -1 the fade uses the single-argument
        // overload and the GUI moves with indices 0, 0; any other value uses the overload with a
        // null first argument and indices 1, 1.
        if (fromWhat == -1 || fromWhat == 1)
        {
            if (kCameraTween != null)
            {
                kCameraTween.FadeOutCamera(1.0f);
                kCameraTween.MoveGui(0, 0);
            }
        }
        else if (fromWhat == 3)
        {
            if (kCameraTween != null)
            {
                kCameraTween.FadeOutCamera(null, 1.0f);
                kCameraTween.MoveGui(1, 1);
            }
        }
        else
        {
            if (kCameraTween != null)
            {
                kCameraTween.FadeOutCamera(null, 1.0f);
                kCameraTween.MoveGui(1, 1);
            }
        }

        KApplication.kInstance.GetEnvironment().SetInteger("fromWhat", 2);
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
            // Takes the destination screen's x and y but fixes z at -2, so the background keeps
            // the same depth whichever screen it follows.
            pos.z = -2.0f;
            kGUIBackground.transform.position = pos;
            // Only screens 0 and 1 change the background state, to 3 and 4; any other index just
            // moves the background.
            if (index == 0)
            {
                kGUIBackground.SetState("state", 3);
            }
            else if (index == 1)
            {
                kGUIBackground.SetState("state", 4);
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
