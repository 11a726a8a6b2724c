/*
 * Hand-off screen with no button handling: as soon as a level has loaded, it passes on to
 * kNextSceneToLoad through the application's scene loader.
 */
using UnityEngine;

public class TalreLorStartScene : KGUIEvents
{
    public string kNextSceneToLoad = "none";

    public TalreLorStartScene()
        : base()
    { }


    public override void OnButtonPressed(int buttonid)
    {
    }

    public override void OnButtonReleased(int buttonid)
    {
    }

	public void OnLevelWasLoaded (int index) 
    {
        KApplication.kInstance.LoadScene(kNextSceneToLoad);
	}
}
