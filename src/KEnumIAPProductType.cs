/*
 * In-app purchase product kinds: consumable, non-consumable, or subscription.
 */
using UnityEngine;

public enum KEnumIAPProductType
{
	K_CONSUAMBLE_ITEM = 0,
	K_NONCONSUMABLE_ITEM = 1,
	K_SUBSCRIPTION_ITEM = 2,
}
