using UnityEngine;

/// <summary>
/// 	KMultipleRocketTurret.cs
/// </summary>
public sealed class KMultipleRocketTurret : KBaseTurret {
    /*
	* This turret doesen't need to shoot.
	*/
    public override bool Shoot() {
        // Returns false so the base gun firing is never used for this turret.
        return false;
    }
}
