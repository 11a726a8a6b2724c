/*
 * HUD dialogs: pause, level complete, failed, or achievement.
 */
using UnityEngine;

public enum KEnumGUIHudDialog
{
	Pause = 0,
	Complete = 1,
	Failed = 2,
	Achievement = 3,
}
