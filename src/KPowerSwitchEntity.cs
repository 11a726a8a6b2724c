/*
 * Relays a button's power state: OnButton plays a sound when power turns on, sets the kPowerSwitch
 * indicator to Green or Red, and enables or disables each listed entity. Awake disables the
 * indicator component and pushes kIsPowerOn into a child KPowerButton, whose setter calls OnButton
 * on its linked switch. No sound plays then, because the audio manager is only fetched in Start.
 */
using UnityEngine;

public class KPowerSwitchEntity : TalreLorEntity
{
	public bool 				kIsPowerOn;
	
	public KEntityChange 		kPowerSwitch;
	public KEntity[]			kListOfEnitiy;
	protected KPowerButton		kPowerButton;
	
	private KAudioManager kAudioManager;
	
	public override void Awake()
	{
		base.Awake();
		
		if (kPowerSwitch != null)
			kPowerSwitch.enabled = false;

		kPowerButton = GetComponentInChildren(typeof(KPowerButton)) as KPowerButton;
		
		if (kPowerButton != null)
		{
			kPowerButton.kIsPowerOn = kIsPowerOn;
		}
	}
	
	public override void Start() 
	{
		kAudioManager = KAudioManager.GetAudioManager("fx");
	}
	
	public virtual void OnButton(bool state)
	{
		if (state && kAudioManager != null)
		{
			kAudioManager.Play2D(KSound.POWERSWITCH);
		}
		
		if (kPowerSwitch != null)
		{
			kPowerSwitch.kEnitiyChangeType = state ? KEnumEntityChangeType.Green : KEnumEntityChangeType.Red;
		}
		
		// kListOfEnitiy must be assigned; null entries are skipped.
		for (int counter = 0; counter < kListOfEnitiy.Length; counter++)
		{
			if (kListOfEnitiy[counter] != null)
			{
				kListOfEnitiy[counter].EnableEntity(state);
			}
		}
	}
}
