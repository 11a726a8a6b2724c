/*
 * Fallback hooks: start mutes music unless MusicOn is true, then plays it, and leaving a scene
 * saves all data.
 */
using UnityEngine;

public class KDefaultApplicationEvent : KApplicationEvent
{
	public KDefaultApplicationEvent()
	{
	}
	public override void OnAppliactionStart()
	{
		bool music = KApplication.kInstance.GetEnvironment().GetBool("MusicOn");
		KApplication.kInstance.SetMute(!music);
		KApplication.kInstance.PlayMusic();
	}
	public override void OnApplationSceneLoadStart(string sceneid)
	{
	}
	public override void OnApplationSceneQuit(string sceneid)
	{
		KApplication.kInstance.Save();
	}
}
