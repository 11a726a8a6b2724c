/*
 * Base class for a scene's level controller. It holds the level clock, the pause and exit flags,
 * and the completed/failed messages, and subclasses override its state hooks. The On* methods
 * drive the state: OnLevelEnter resets and starts the clock, OnLevelPause, OnLevelFailed and both
 * completion hooks stop it, and OnLevelResume and OnLevelRestart start it again. Update advances
 * the clock only while the level is unpaused.
 */
using UnityEngine;

public abstract class KLevelEvents : MonoBehaviour
{
	private static KLevelEvents kInternalInstance = null;

	/// <summary>
	/// Finds the first KLevelEvents in the scene on first use and caches it. While none exists it
	/// returns null and searches again on the next access.
	/// </summary>
	public static KLevelEvents kInstance
	{
		get 
		{
			if(kInternalInstance == null)
			{
				kInternalInstance = (KLevelEvents)(FindObjectOfType(typeof(KLevelEvents)));
			}
			return kInternalInstance;
		}
	}

	// event data
	protected KLevelEventData kLevelData;
	protected float kLevelTime;
	protected float kLevelRoundedTime;
	protected bool kIsLevelExit;
	protected KAudioManager kAudioManager;

    // level special props
    protected string kUserLevelCompletedMessage = "Great Timing";
    protected string kUserLevelFailedMessage = "Beware Of Red";
	/// <summary>
	/// Starts true, so the clock stays at zero until OnLevelEnter or a resume unpauses it.
	/// </summary>
	protected bool kIsLevelPaused = true;


    ///////////////////////////////////////////////////////////////////////////

    // Events
    /// // // Time Events
	public float GetLevelTime()
	{
		return kLevelTime;
	}
	
	public float GetLevelRoundedTime()
	{
		return kLevelRoundedTime;
	}
	
	public bool IsExit()
	{
		return kIsLevelExit;
	}

    // // //  General Events
	protected virtual void Awake()
	{

	}

	// called on start of the level
	protected virtual void Start () 
	{	
		// set volume
		bool lIsSoundOn = KApplication.kInstance.GetEnvironment().GetBool("SoundOn");
		kAudioManager = KAudioManager.GetAudioManager("fx");
		if(kAudioManager != null)
		{
			kAudioManager.kIsMute = !lIsSoundOn;
		}

	}
	
	// called every frame
	protected virtual void Update () 
	{
		if(kIsLevelPaused == false)
		{
			//ClockLikeTimer
			kLevelTime += Time.smoothDeltaTime;
			// Rounds to two decimals. For example, 12.3456 becomes 1234.56, which rounds to 1235,
			// giving 12.35.
			kLevelRoundedTime = Mathf.Round(kLevelTime * 100)/100;
		}
    }

    // // // Level Events
    public virtual void SetMesssage(KEnumLevelStates state, string message)
    {
        switch (state)
        {
            case KEnumLevelStates.Completed:
                kUserLevelCompletedMessage = message;
                break;
            case KEnumLevelStates.Failed:
                kUserLevelFailedMessage = message;
                break;
        }
    }

    /// <summary>
    /// States other than Completed and Failed get "Error"; SetMesssage ignores those states.
    /// </summary>
    public virtual string GetMessage(KEnumLevelStates state)
    {
        switch (state)
        {
            case KEnumLevelStates.Completed:
                return kUserLevelCompletedMessage;
            case KEnumLevelStates.Failed:
                return kUserLevelFailedMessage;
        }
        return "Error";
    }

	// set level special data
	public virtual void SetData(KLevelEventData data)
	{
		kLevelData = data;
	}
	
	public virtual KLevelEventData GetData()
	{
		  return null;
	}

    // State Events
    public virtual void OnLevelEnter()
	{
		// Only the raw time is zeroed here; the rounded time catches up on the next unpaused
		// frame.
		kLevelTime = 0;
		kIsLevelPaused = false;
		kIsLevelExit = false;
	}
	
	public virtual void OnLevelStart()
	{
	}
	
	public virtual void OnLevelRestart()
	{
		kIsLevelPaused = false;
		kIsLevelExit = true;
	}
	
	public virtual void OnLevelResume()
	{
		kIsLevelPaused = false;
	}
	
	public virtual void OnLevelPause()
	{
		kIsLevelPaused = true;
	}
	
	public virtual void OnLevelFailed()
	{
		kIsLevelPaused = true;	
	}

	public virtual void OnLevelCompleteInit()
	{
		kIsLevelPaused = true;	
	}

    public virtual void OnLevelCompleted()
    {
        kIsLevelPaused = true;
    }

	public virtual void OnLevelExit()
	{
		kIsLevelExit = true;
	}
	
	public virtual void LoadNextLevel()
	{
	}

	public virtual void OnLevelItemPicked(int id)
	{
	}

	public virtual void OnNewBestTime(float time)
	{
	}

	public virtual bool IsNext()
	{
		return false;
	}
}
