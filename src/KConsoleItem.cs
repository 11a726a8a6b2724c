/*
 * Base for consoles the player stands in. A trigger entry sets the inside flag, calls
 * OnConsoleEnter and enables the component. While inside, Update calls OnInSideConsole every frame
 * and OnConsoleActivate when A or the on-screen select button is pressed. Exiting reverses all of
 * this.
 */
using UnityEngine;

public abstract class KConsoleItem : KBaseItem 
{
	protected KGUISimpleButton kSelectButton;
	
	public override void Awake ()
	{
		base.Awake ();
	}

	public override void Start ()
	{
		// The button is found before base.Start, and the component starts disabled, so Update runs
		// only after a trigger entry.
		kSelectButton = FindObjectOfType(typeof(KSelectButton)) as KSelectButton;
		
		base.Start();
		enabled = false;
	}
	
	public override void Update ()
	{
		if(kIsPlayerInsideItem)
		{
			OnInSideConsole();
			
			// && binds tighter than ||, so this means: the A key, or a select button that exists
			// and is down.
			if(Input.GetKeyDown(KeyCode.A) || kSelectButton != null && kSelectButton.IsDown())
			{
				OnConsoleActivate();
			}
		}	
	}
	
	public override void OnTriggerEnter(Collider collider)
	{
		// Any collider entering counts, not only one tagged "Player".
		kIsPlayerInsideItem = true;
		OnConsoleEnter();
		enabled = true;
	}
	
	public override void OnTriggerExit(Collider collider)
	{
		kIsPlayerInsideItem = false;
		OnConsoleExit();
		enabled = false;
	}
	
	protected virtual void OnConsoleEnter()
	{
	}
	
	protected virtual void OnInSideConsole()
	{
	}
	
	protected virtual void OnConsoleActivate()
	{
	}
	
	protected virtual void OnConsoleExit()
	{
	}
}
