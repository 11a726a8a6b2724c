/*
 * Buys, upgrades and consumes items from a coin store's four racks, writes the store to a binary
 * file in the test's fresh data folder, and loads that file into a second store built the same
 * way. The test then checks each item's purchase state, price, value and rack type. BuildStore is
 * used for both stores, so any difference after Load can only come from the file. Item's rack and
 * item indexes follow the order in which BuildStore adds racks and items.
 */
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The coin store (KIAPStore) with its racks of coin items, bought, consumed and upgraded, then saved and
/// read back into the store as the scene holds it.
/// </summary>
public class StoreTests
{
	/// <summary>The store object as a scene holds it: one rack of each kind of coin item.</summary>
	static KIAPStore BuildStore()
	{
		KIAPStore store = null;
		EngineHost.Build(() =>
		{
			store = new GameObject("KIAPStore").AddComponent<KIAPStore>();
			// The second Characters item keeps whatever AddItem gave it, and the test expects it
			// to stay unbought (K_NONE).
			KIAPStoreRack characters = Rack(store, "Characters", KEnumIAPStoreItemType.K_NON_CONSUMABLE);
			characters.AddItem();
			characters.AddItem();
			characters.kRackItems[0].kPriceInCoins = 100;
			Rack(store, "Armour", KEnumIAPStoreItemType.K_NON_CONSUMABLE_AND_UPGRADEABLE).kRackItems.Add(new KNonConsumeableUpgradeableStoreItem { kPriceInCoins = 50, kPriceInCoinsForUpgrade = 20 });
			Rack(store, "Speed", KEnumIAPStoreItemType.K_UPGRADEABLE).kRackItems.Add(new KUpgradeableStoreItem { kPriceInCoinsForUpgrade = 10 });
			Rack(store, "Lives", KEnumIAPStoreItemType.K_CONSUMABLE).kRackItems.Add(new KConsumeableStoreItem { kPriceInCoins = 5, kMaxAllowedPurchase = 3 });
		});
		return store;
	}

	static KIAPStoreRack Rack(KIAPStore store, string name, KEnumIAPStoreItemType type)
	{
		KIAPStoreRack rack = new KIAPStoreRack { kNameOfTheStoreRack = name, kStoreRackType = type };
		store.kStoreRacks.Add(rack);
		return rack;
	}

	static T Item<T>(KIAPStore store, int rack, int item = 0) where T : KIAPStoreItem
	{
		// A T that does not match the stored item's type makes the cast throw
		// InvalidCastException.
		return (T)store.kStoreRacks[rack].kRackItems[item];
	}

	static KEnumIAPPurchaseState State(KIAPStoreItem item)
	{
		// kPurchaseState is read by name through Scene.Get.
		return Scene.Get<KEnumIAPPurchaseState>(item, "kPurchaseState");
	}

	[Fact]
	public void ItemsAreBoughtUpgradedAndConsumedThenSavedAndReadBackWithTheirState()
	{
		string file = Path.Combine(Scene.Fresh(), "store");
		KIAPStore store = BuildStore();

		Assert.True(Item<KNonConsumeableStoreItem>(store, 0).Buy());
		// A non-consumable that is already bought refuses a second purchase.
		Assert.False(Item<KNonConsumeableStoreItem>(store, 0).Buy());
		Assert.True(Item<KNonConsumeableUpgradeableStoreItem>(store, 1).Buy());
		Item<KNonConsumeableUpgradeableStoreItem>(store, 1).Buy();
		Item<KUpgradeableStoreItem>(store, 2).Buy();
		Item<KUpgradeableStoreItem>(store, 2).Buy();
		// Two buys and one consume leave a value of 1, the figure the test checks after reload.
		Assert.True(Item<KConsumeableStoreItem>(store, 3).Buy());
		Assert.True(Item<KConsumeableStoreItem>(store, 3).Buy());
		Assert.True(Item<KConsumeableStoreItem>(store, 3).Consume());

		KIOBinaryFileWriter writer = new KIOBinaryFileWriter();
		writer.Write(file);
		store.Save(writer);
		// The writer is closed before the reader opens the same file.
		writer.Close();

		EngineHost.Reset();
		KIAPStore reloaded = BuildStore();
		KIOBinaryFileReader reader = new KIOBinaryFileReader();
		reader.Read(file);
		reloaded.Load(reader);
		reader.Close();

		Assert.Equal(KEnumIAPPurchaseState.K_PURCHASED, State(Item<KNonConsumeableStoreItem>(reloaded, 0)));
		Assert.Equal(100, Item<KNonConsumeableStoreItem>(reloaded, 0).kPriceInCoins);
		Assert.Equal(KEnumIAPPurchaseState.K_NONE, State(Item<KNonConsumeableStoreItem>(reloaded, 0, 1)));
		KNonConsumeableUpgradeableStoreItem armour = Item<KNonConsumeableUpgradeableStoreItem>(reloaded, 1);
		Assert.Equal(KEnumIAPPurchaseState.K_PURCHASED, State(armour));
		Assert.Equal(0.25f, armour.kValue);
		Assert.Equal(0.5f, Item<KUpgradeableStoreItem>(reloaded, 2).kValue);
		Assert.Equal(1, Item<KConsumeableStoreItem>(reloaded, 3).kValue);
		Assert.Equal(KEnumIAPStoreItemType.K_CONSUMABLE, reloaded.kStoreRacks[3].kStoreRackType);
		Assert.Empty(EngineHost.Exceptions);
	}
}
