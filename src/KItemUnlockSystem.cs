/*
 * Counts collected coins up to a cap and unlocks each listed item once the count passes that
 * item's threshold, reporting each unlock through a static event. Each AddCoin call raises the
 * count and then runs the unlock check. Save and Load persist the cap, the item records and the
 * coin count in that order through binary IO, and Load fills the existing item list in place.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// One unlockable item; UnLockItem sets kIsUnlocked, and Save and Load carry that flag with the
/// rest of the record.
/// </summary>
public class KItemUnlockInformation
{
	public int kItemUniqueId = -1;
	public string kNameOfTheItem = "Default";
	public int kRequiredCoinInTotal = 0;
	[HideInInspector] public bool kIsUnlocked = false;
	
	public KItemUnlockInformation() {}
	
	public void Save(KIOWriter writer)
	{
		if(writer != null && writer.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteInterger(kItemUniqueId);
				bw.WriteString(kNameOfTheItem);
				bw.WriteInterger(kRequiredCoinInTotal);
				bw.WriteBool(kIsUnlocked);
			}
		}
	}
	
	public void Load(KIOReader reader)
	{
		if(reader != null && reader.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kItemUniqueId = br.ReadInterger();
				kNameOfTheItem = br.ReadString();
				kRequiredCoinInTotal = br.ReadInterger();
				kIsUnlocked = br.ReadBool();
			}
		}
	}
};

public class KItemUnlockSystem : KBaseSystem
{
	public delegate void ItemUnLockAction (KItemUnlockInformation item);
	/// <summary>
	/// Static, so subscribers hear unlocks from every KItemUnlockSystem instance.
	/// </summary>
	public static event ItemUnLockAction OnItemUnLocked;	
	
	public int kMaxCoinAllowed = 100;
	
	public List<KItemUnlockInformation> kItemUnlockInformation = new List<KItemUnlockInformation>();
	
	private int kCoinCollected = 0; 
	public override void Awake ()  {	
		base.Awake();
	}
	
	public void Save(KIOWriter writer)
	{
		if(writer != null && writer.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteInterger(kMaxCoinAllowed);
				
				// Write the Saved Level Information
				bw.WriteInterger(kItemUnlockInformation.Count);
				for(int i = 0; i < kItemUnlockInformation.Count; i++) {
					kItemUnlockInformation[i].Save(writer);
				}
				
				bw.WriteInterger(kCoinCollected);
			}
		}
	}
	
	/// <summary>
	/// Reads into existing entries by index, so kItemUnlockInformation must already hold the saved
	/// number of items; the coin count is read after them, matching the order Save uses.
	/// </summary>
	public void Load(KIOReader reader)
	{
		if(reader != null && reader.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kMaxCoinAllowed = br.ReadInterger();
				int count = br.ReadInterger();
				
				for(int i = 0; i < count; i++) {
					kItemUnlockInformation[i].Load(reader);
				}
				kCoinCollected = br.ReadInterger();
			}
		}
	}
	
	public void OnItemUnLock(KItemUnlockInformation item)
	{
		
	} 
	
	/// <summary>
	/// Adds the coin.
	/// </summary>
	public void AddCoin()
	{
		// The count clamps at kMaxCoinAllowed, so an item whose kRequiredCoinInTotal is at or
		// above the cap stays locked.
		kCoinCollected++;
		if(kCoinCollected >= kMaxCoinAllowed) {
			kCoinCollected = kMaxCoinAllowed;
		}
		
		// See if anything is unlocked
		UnLockItem(kCoinCollected);
	}
	
	/// <summary>
	/// Unlocks the items
	/// </summary>
	/// <param name='coins'>
	/// Coins.
	/// </param>
	private void UnLockItem(int coins)
	{
		for(int i = 0; i < kItemUnlockInformation.Count; i++) {
			// The comparison is strict, so an item requiring 10 coins unlocks on the 11th. Already
			// unlocked items are skipped, so the event fires only on the call that unlocks each
			// item.
			if(kItemUnlockInformation[i].kIsUnlocked == false) {
				// Its Locked
				if(coins > kItemUnlockInformation[i].kRequiredCoinInTotal) {
					// UnLock it, Get the Reference of the Item
					kItemUnlockInformation[i].kIsUnlocked = true;
					
					// Notify the Model or the View if Necessary
					if(OnItemUnLocked != null)
						OnItemUnLocked(kItemUnlockInformation[i]);
				}
			}
		}
	}
};
