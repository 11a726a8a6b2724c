using UnityEngine;

/// <summary>
/// 	KGrenadeTurret.cs
/// </summary>
public sealed class KGrenadeTurret : KBaseTurret {
	/*
	* This turret doesen't need to shoot.
	*/
	public override bool Shoot() {
		/**
		* Disabled, because throwing grenades for these turrets is done using the animation event.
		*/
		return false;
	}
}
