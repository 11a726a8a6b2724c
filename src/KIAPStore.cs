/*
 * Models an in-game store as named racks of items, where each item is a product whose Buy and
 * Consume calls move it between purchase states and counters. KIAPStore is reached through
 * kInstance, which finds or creates it on first use, and saves or loads its racks in list order
 * through KIOWriter and KIOReader. Each rack writes its type and item count before its items, and
 * each item writes shared product fields followed by its own subclass fields, so reading must walk
 * the same objects in the same order. Loading fills existing racks and items in place and does not
 * create them.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A group of store items sharing one item type; that type decides which subclass AddItem creates.
/// </summary>
[System.Serializable]
public class KIAPStoreRack
{
	//Information of the Rack
	public string kNameOfTheStoreRack = "Rack01";
	public int kStoreGroupId = -1;
	public KEnumIAPStoreItemType kStoreRackType = KEnumIAPStoreItemType.K_NONE;
	
	//Items in this Rack
	public List<KIAPStoreItem> kRackItems = new List<KIAPStoreItem>();
	
	public KIAPStoreRack ()
	{
	}
	
	public void AddItem()
	{
		// Only K_NON_CONSUMABLE adds an item; K_NONE and every other type leave the rack
		// unchanged.
		switch (kStoreRackType) 
		{
			case KEnumIAPStoreItemType.K_NONE:
				break;
				
			case KEnumIAPStoreItemType.K_NON_CONSUMABLE:
				kRackItems.Add(new KNonConsumeableStoreItem());
				break;
		}
	}
	
	public void RemoveItem(KIAPStoreItem item)
	{
		kRackItems.Remove(item);
	}
	
	public void RemoveItem(int index)
	{
		if(index >= 0 && index < kRackItems.Count)
			kRackItems.RemoveAt(index);
	}
	
	/// <summary>
	/// Record layout: the type as an integer, the item count, then each item's own record.
	/// </summary>
	public void Save(KIOWriter writer)
	{
		writer.WriteInterger((int)kStoreRackType);
		writer.WriteInterger(kRackItems.Count);

		for(int i = 0; i < kRackItems.Count; i++) {
			kRackItems[i].Write(writer);		
		}
	}
	
	/// <summary>
	/// Reads into items already in kRackItems by position, so the rack must already hold at least
	/// the saved count of items, of the same subclasses, for the fields to line up.
	/// </summary>
	public void Load(KIOReader reader)
	{
		kStoreRackType = (KEnumIAPStoreItemType)reader.ReadInterger();
		int count = reader.ReadInterger();
		for(int i = 0; i < count; i++) {
			kRackItems[i].Read(reader);
		}
		
	}
};

public class KIAPStore : KBaseSystem
{
	public string kNameOfTheStore = "Store";
	public float kVersion = 0.1f;

	public List<KIAPStoreRack> kStoreRacks = new List<KIAPStoreRack>();


	static private KIAPStore kIAPStore = null;
	/// <summary>
	/// Returns the cached store if there is one, otherwise the first KIAPStore found in the scene,
	/// otherwise a new GameObject carrying one; a found or created instance is cached for later
	/// calls.
	/// </summary>
	public static KIAPStore kInstance
	{
		get {
			if(kIAPStore == null ) {

				kIAPStore = GameObject.FindObjectOfType(typeof(KIAPStore)) as KIAPStore;
				if( kIAPStore == null ) {
					// For some reason, there is not KIAPStore
					// Lets create one
					GameObject go = new GameObject("KIAPStore");
					kIAPStore = go.AddComponent(typeof(KIAPStore)) as KIAPStore;
				}
			}

			return kIAPStore;
		}
	}

	void Awake ()  {	
		base.Awake();
	}
	
	/// <summary>
	/// A null writer writes nothing; otherwise the rack count is written, then each rack in list
	/// order.
	/// </summary>
	public void Save(KIOWriter writer)
	{
		if(writer != null) {
			writer.WriteInterger(kStoreRacks.Count);
			for(int i = 0; i < kStoreRacks.Count; i++) {
				kStoreRacks[i].Save(writer);			
			}
		}
	}
	
	/// <summary>
	/// Like KIAPStoreRack.Load, this fills existing racks by index, so kStoreRacks must already
	/// hold the saved number of racks.
	/// </summary>
	public void Load(KIOReader reader)
	{
		if(reader != null) {
			int count = reader.ReadInterger();
			for(int i = 0; i < count; i++) {
				kStoreRacks[i].Load(reader);			
			}
		}
	}
}

#region STORE ITEM RELATED CLASSES

[System.Serializable]
public abstract class KIAPStoreItem : KBaseIAPProduct
{
	public KEnumIAPStoreItemType kItemType = KEnumIAPStoreItemType.K_NONE;
	public int kPriceInCoins = 1;
	
	protected KIAPStoreItem() {}
	
	public abstract KEnumIAPStoreItemType GetItemType();
	
	/// <summary>
	/// Writes only through a binary writer and returns false for any other kind, which subclasses
	/// treat as nothing written. The field order here must match Read exactly.
	/// </summary>
	public override bool Write(KIOWriter writer)
	{
		if(writer.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteString(kReferenceName);
				bw.WriteString(kProductid);				
				bw.WriteString(kDescription);		
				bw.WriteInterger((int)kType);
				bw.WriteInterger((int)kPurchaseState);	
				bw.WriteInterger((int)kItemType);
				bw.WriteInterger(kPriceInCoins);		
				return true;
			}
		}
		
		return false;
	}
	
	public override bool Read(KIOReader reader)
	{
		if(reader.kIOType == KEnumIOType.K_IO_BINARY) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kReferenceName = br.ReadString();
				kProductid = br.ReadString();
				kDescription = br.ReadString();		
				kType = (KEnumIAPProductType)br.ReadInterger();
				kPurchaseState = (KEnumIAPPurchaseState)br.ReadInterger();
				kItemType = (KEnumIAPStoreItemType)br.ReadInterger();
				kPriceInCoins = br.ReadInterger();
				return true;
			}
		}
		
		return false;
	}
	
	/// <summary>
	/// Base items can be neither bought nor consumed; subclasses override the operations that apply
	/// to them.
	/// </summary>
	public override bool Buy()
	{
		return false;
	}
	
	public override bool Consume()
	{
		return false;
	}
}

public class KNonConsumeableStoreItem : KIAPStoreItem
{
	public KNonConsumeableStoreItem() {}
	
	public override bool Write(KIOWriter writer)
	{
		if(base.Write(writer) == true){
			return true;
		}
		
		return false;
	}
	
	public override bool Read(KIOReader reader)
	{
		if(base.Read(reader)) {
			return true;
		}
		
		return false;
	}
	
	public override bool Buy()
	{
		// The Level is not Purchased
		if(kPurchaseState == KEnumIAPPurchaseState.K_NONE) {
			// Mark it as Purchased
			kPurchaseState = KEnumIAPPurchaseState.K_PURCHASED;
			return true;
		}
		
		return false;
	}
	
	public override KEnumIAPStoreItemType GetItemType() {
		return KEnumIAPStoreItemType.K_NON_CONSUMABLE;
	}
}

public class KNonConsumeableUpgradeableStoreItem : KIAPStoreItem
{
	public float kValue = 0.0f;
	public int kPriceInCoinsForUpgrade = 1;
	public float kValueOfUpgrade = 0.25f;
	public float kMaxAllowedUpgrade = 1.0f;
	
	public KNonConsumeableUpgradeableStoreItem() {}
	
	/// <summary>
	/// Appends the upgrade fields after the base record; Read takes them back in the same order.
	/// </summary>
	public override bool Write(KIOWriter writer)
	{
		if(base.Write(writer) == true){
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteInterger(kPriceInCoinsForUpgrade);
				bw.WriteFloat(kValue);
				bw.WriteFloat(kValueOfUpgrade);
				bw.WriteFloat(kMaxAllowedUpgrade);
			}
			return true;
		}
		
		return false;
	}
	
	public override bool Read(KIOReader reader)
	{
		if(base.Read(reader)) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kPriceInCoinsForUpgrade = br.ReadInterger();
				kValue = br.ReadFloat();
				kValueOfUpgrade = br.ReadFloat();
				kMaxAllowedUpgrade = br.ReadFloat();
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// With the defaults (step 0.25, cap 1.0), the first call marks the item purchased and returns
	/// true. The next three calls raise kValue to 0.25, 0.5 and 0.75 and return false. The fifth
	/// call reaches 1.0, marks the item upgraded and returns true, and later calls return false.
	/// </summary>
	public override bool Buy()
	{
		if(kPurchaseState == KEnumIAPPurchaseState.K_NONE) {
			kPurchaseState = KEnumIAPPurchaseState.K_PURCHASED;
			return true;
		}
		else if(kPurchaseState == KEnumIAPPurchaseState.K_PURCHASED)
		{
			kValue += kValueOfUpgrade;
			if(kValue >= kMaxAllowedUpgrade)
			{
				kPurchaseState = KEnumIAPPurchaseState.K_UPGRADED;
				return true;
			}
		}
		else if(kPurchaseState == KEnumIAPPurchaseState.K_UPGRADED)
		{
			return false;
		}	
		
		return false;
	}
	
	public override KEnumIAPStoreItemType GetItemType() {
		return KEnumIAPStoreItemType.K_NON_CONSUMABLE_AND_UPGRADEABLE;
	}
}

public class KUpgradeableStoreItem : KIAPStoreItem
{
	public float kValue = 0.0f;
	public int kPriceInCoinsForUpgrade = 1;
	public float kValueOfUpgrade = 0.25f;
	public float kMaxAllowedUpgrade = 1.0f;
	
	public KUpgradeableStoreItem() {}
	
	public override bool Write(KIOWriter writer)
	{
		if(base.Write(writer) == true){
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteInterger(kPriceInCoinsForUpgrade);
				bw.WriteFloat(kValue);
				bw.WriteFloat(kValueOfUpgrade);
				bw.WriteFloat(kMaxAllowedUpgrade);
			}
			return true;
		}
		
		return false;
	}
	
	public override bool Read(KIOReader reader)
	{
		if(base.Read(reader)) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kPriceInCoinsForUpgrade = br.ReadInterger();
				kValue = br.ReadFloat();
				kValueOfUpgrade = br.ReadFloat();
				kMaxAllowedUpgrade = br.ReadFloat();
			}
			return true;
		}
		
		return false;
	}
	
	/// <summary>
	/// Each call made before the upgraded state adds one step, starting even from K_NONE. With the
	/// defaults, calls one to three take kValue to 0.25, 0.5 and 0.75 and return true. The fourth
	/// call reaches 1.0, marks the item upgraded and returns false, and later calls change nothing
	/// and return true.
	/// </summary>
	public override bool Buy()
	{
		if(kPurchaseState != KEnumIAPPurchaseState.K_UPGRADED)
		{
			kValue += kValueOfUpgrade;
			if(kValue >= kMaxAllowedUpgrade)
			{
				kPurchaseState = KEnumIAPPurchaseState.K_UPGRADED;
				return false;
			}
		} 
		
		return true;
	}
	
	public override KEnumIAPStoreItemType GetItemType() {
		return KEnumIAPStoreItemType.K_UPGRADEABLE;
	}
}

public class KConsumeableStoreItem : KIAPStoreItem
{
	public int kValue = 0;
	public int kMaxAllowedPurchase = 1;
	
	public KConsumeableStoreItem () {}
	
	public override bool Write(KIOWriter writer)
	{
		if(base.Write(writer) == true){
			KIOBinaryFileWriter bw = writer as KIOBinaryFileWriter;
			if(bw != null) {
				bw.WriteInterger(kValue);
				bw.WriteInterger(kMaxAllowedPurchase);
			}
			return true;
		}
		
		return false;
	}
	
	public override bool Read(KIOReader reader)
	{
		if(base.Read(reader)) {
			KIOBinaryFileReader br = reader as KIOBinaryFileReader;
			if(br != null) {
				kValue = br.ReadInterger();
				kMaxAllowedPurchase = br.ReadInterger();
			}
			return true;
		}
		
		return false;
	}
	
	public override KEnumIAPStoreItemType GetItemType() {
		return KEnumIAPStoreItemType.K_CONSUMABLE;
	}
	
	/// <summary>
	/// Counts purchases up to kMaxAllowedPurchase; the purchase that reaches the cap clamps kValue,
	/// marks the item purchased and returns false. With the default cap of 1, the first Buy already
	/// returns false.
	/// </summary>
	public override bool Buy()
	{
		kValue++;
		if(kValue >= kMaxAllowedPurchase)
		{
			kValue = kMaxAllowedPurchase;
			kPurchaseState = KEnumIAPPurchaseState.K_PURCHASED;
			return false;
		}
		return true;
	}
	
	/// <summary>
	/// Each call removes one unit; reaching zero clamps kValue at 0, marks the item consumed and
	/// returns false. For example, starting from kValue 2, Consume returns true and then false.
	/// </summary>
	public override bool Consume()
	{
		kValue--;
		if(kValue <= 0)
		{
			kValue = 0;
			kPurchaseState = KEnumIAPPurchaseState.K_CONSUMED;
			return false;
		}
		return true;
	}
}
#endregion 
