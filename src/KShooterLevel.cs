using UnityEngine;

/// <summary>
/// K shooter level.
/// </summary>
public sealed class KShooterLevel : KDefaultLevel 
{

	/// <summary>
	/// Adds no behaviour of its own to the base constructor.
	/// </summary>
	public KShooterLevel() : base() 
	{ }
	
	/// <summary>
	/// Awake this instance.
	/// </summary>
	private void Awake() 
	{
		base.Awake();
	}
	
	/// <summary>
	/// Start this instance.
	/// </summary>
	private void Start() 
	{
		
	}

	/// <summary>
	/// Init this instance.
	/// </summary>
	public override void Init()
	{
		base.Init();

		// The key spelling must match what the environment stored.
		int userid = KApplication.kInstance.GetEnvironment().GetInterger("UserID");

		// make him one of the user
		if(Login(userid))
		{
		}
	}

	
	/// <summary>
	/// Update this instance.
	/// </summary>
	private void Update() 
	{
		
	}
	
	/// <summary>
	/// Save the specified writer.
	/// </summary>
	/// <param name='writer'>
	/// Writer.
	/// </param>
	public override bool Save(KIOWriter writer)
	{
		return base.Save(writer);
	}
	
	/// <summary>
	/// Load the specified reader.
	/// </summary>
	/// <param name='reader'>
	/// Reader.
	/// </param>
	public override bool Load(KIOReader reader)
	{
		return base.Load(reader);
	}
}
