using UnityEngine;

public sealed class KSimpleSpyLevel : KDefaultLevel 
{
	// window handler
	public override void Awake()
	{
		base.Awake ();
	}
	
	// Use this for initialization
	public override void Start () 
	{
		base.Start ();
		
	}
	
	// Initialization
	public override void Init()
	{
		base.Init();
		
		// Logs in the user whose ID is stored in the environment, after the base init.
		int lUserID = KApplication.kInstance.GetEnvironment().GetInterger("UserID");
		Login(lUserID);
	}
	
	// save user level info
	public override bool Save(KIOWriter writer)
	{
		// Save and Load add nothing to the base data format.
		return base.Save(writer);
	}
	
	// load user level info
	public override bool Load(KIOReader reader)
	{
		return base.Load(reader);
	}
}
