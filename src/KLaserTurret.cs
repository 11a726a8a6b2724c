using UnityEngine;

/// <summary>
/// 	KLaserTurret.cs
/// </summary>
public sealed class KLaserTurret : KBaseTurret {
    /*
	* This turret doesen't need to shoot.
	*/
    public override bool Shoot() {
        // Returns false so the base gun firing is never used for this turret.
        return false;
    }
}
