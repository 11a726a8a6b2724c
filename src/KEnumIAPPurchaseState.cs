/*
 * Purchase states for an in-app product: none, purchased, upgraded or consumed.
 */
using UnityEngine;

public enum KEnumIAPPurchaseState
{
	K_NONE = 0,
	K_PURCHASED = 1, 
	K_UPGRADED = 2,
	K_CONSUMED = 3,
}
