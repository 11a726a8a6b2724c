/*
 * Menu screen that routes its buttons to other GUI screens. Each route fades the camera and calls
 * MoveGui with 1 as the first index; Escape and button 99 both move to 0. Escape also drops focus
 * first, so it cannot fire again while the move is under way.
 */
using UnityEngine;

public class TalreLorMenuScene : KGUIEvents
{
    KGUIManager kThisManager = null;

    KGUICameraTween kCameraTween = null;

    public TalreLorMenuScene()
        : base()
    {

    }

    public void Start()
    {
        kThisManager = this.GetComponent<KGUIManager>();
        kCameraTween = UnityEngine.Object.FindObjectOfType(typeof(KGUICameraTween)) as KGUICameraTween;
    }

    protected void Update()
    {
        if (kThisManager != null && kThisManager.kIsFocus)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                kThisManager.kIsFocus = false;
                kCameraTween.FadeOutCamera(1.0f);
                kCameraTween.MoveGui(1, 0);
            }
        }
    }

    public override void OnFocus(bool state)
    {
        base.OnFocus(state);
    }

    public override void OnButtonPressed(int buttonid)
    {
    }

    /// <summary>
    /// Button 0 has no action; buttons 1, 2 and 3 lead to indices 5, 2 and 6.
    /// </summary>
    public override void OnButtonReleased(int buttonid)
    {
        if (buttonid == 0)
        {
        }
        else if (buttonid == 1)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(1, 5);
        }
        else if (buttonid == 2)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(1, 2);
        }
        else if (buttonid == 3)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(1, 6);
        }
        else if (buttonid == 99)
        {
            kCameraTween.FadeOutCamera(1.0f);
            kCameraTween.MoveGui(1, 0);//back
        }
    }
}
