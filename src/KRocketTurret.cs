using UnityEngine;

/// <summary>
/// 	KRocketTurret.cs
/// </summary>
public class KRocketTurret : KBaseTurret {
    /*
	 * This turret doesen't need to shoot.
	 */
    public override bool Shoot() {
        // Returns false so the base gun firing is never used for this turret.
        return false;
    }
}
