/*
 * A scene-wide singleton that holds the GUI managers. kInstance finds an existing KGUIScene, or
 * creates one on a new GameObject if none exists. SetFocus gives kIsFocus to the manager at one
 * index and clears it on all the others.
 */
using UnityEngine;

[AddComponentMenu("Calvarix SDK/GUI/KGUIScene")]
public class KGUIScene  : KBaseComponent
{

	public KGUIManager[] kGuiManagers = null;

	static KGUIScene kGuiScene = null;
	public static KGUIScene kInstance
	{
		get
		{
			if(null == kGuiScene)
			{
				kGuiScene = Object.FindObjectOfType(typeof( KGUIScene )) as KGUIScene;
			}
			if(null == kGuiScene)
			{
				GameObject obj = new GameObject("KGUIScene");
				kGuiScene = obj.AddComponent(typeof(KGUIScene)) as KGUIScene;
			}
			return kGuiScene;
		}
	}

	private int kSceneIndex = -1;

	void Awake()
	{
	}

	public void Enable(int index)
	{
	}

	public void Disable(int index)
	{
	}

	public int GetSceneIndex()
	{
		return kSceneIndex;
	}

	public void SetSceneIndex(int index)
	{
		kSceneIndex = index;
	}

	/// <summary>
	/// kGuiManagers must be assigned. An index outside the array clears focus on every manager.
	/// </summary>
	public void SetFocus(int index)
	{
		int k = 0;
		foreach(KGUIManager paUiManager in kGuiManagers)
		{
			if(index == k)
			{
				kGuiManagers[k].kIsFocus = true;
			}
			else
			{
				kGuiManagers[k].kIsFocus = false;
			}
			++k;
		}
	}
}
