/*
 * Keeps a single persistent controller, found in the scene or created on first use, and lets it
 * switch all controller elements on or off together. OnRegisterGUIManager gathers the elements and
 * disables them, and EnableGameControllerElements later passes a state to each one.
 */
using System.Collections.Generic;
using UnityEngine;

/***************************************************************************
KDummyGameController dummy controller.
***************************************************************************/
public class KDummyGameController : TalreLorController
{	
	protected TalreLorControllerType	kType;

	private static KDummyGameController		kDummyGameController = null;

	private List<TalreLorControllerElement>	talreLorControllerElements = new List<TalreLorControllerElement>();

	/// <summary>
	/// Looks up an existing instance first and creates one only when none exists; the created one
	/// is kept across scene loads.
	/// </summary>
	public static KDummyGameController kInstance
	{
		get
		{
			if(kDummyGameController == null)
			{

				kDummyGameController = FindObjectOfType(typeof(KDummyGameController)) as KDummyGameController;
				if(kDummyGameController == null)
				{				
					GameObject go = new GameObject("KDummyGameController");
					kDummyGameController = go.AddComponent(typeof(KDummyGameController)) as KDummyGameController;
					DontDestroyOnLoad(go);
				}

			}
			
			return kDummyGameController;
		}
	}

	private void Awake()
	{
		// A second instance destroys its own GameObject, while the first runs the base Awake.
		if(kDummyGameController != null && kDummyGameController != this) 
		{
			Destroy(gameObject);
		}
		else
		{
			base.Awake();
		}
	}

	public override void OnRegisterGUIManager()
	{
		talreLorControllerElements.Clear();

		// FindObjectsOfType returns only active objects, so elements that are inactive at this
		// moment are not collected.
		TalreLorControllerElement[] cGameControllerElements = FindObjectsOfType(typeof(TalreLorControllerElement)) as TalreLorControllerElement[];
		talreLorControllerElements.AddRange(cGameControllerElements);

		EnableGameControllerElements(false);
	}

	public void EnableGameControllerElements(bool state)
	{
		for(int i=0;i<talreLorControllerElements.Count;i++)
		{
			TalreLorControllerElement cGameControllerElement = talreLorControllerElements[i];
			if(cGameControllerElement != null)
			{
				cGameControllerElement.OnElementEnable(state);
			}
		}
	}
}
