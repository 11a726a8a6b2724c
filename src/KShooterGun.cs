/*
 * Holds the character's guns in a list with one active index. ChangeGun deactivates the old gun
 * and parents the new one to kGunHolder. Shoot sets the active gun's barrel to left or right and
 * fires it. SetDepthAsPerDirection moves the gun forward or back along Z. Calls that read the
 * active slot need a non-empty list.
 */
using UnityEngine;
using System.Collections.Generic;


public class KShooterGun : MonoBehaviour 
{
    public Transform kGunHolder;

    public List<KBaseGun> kUserGunList = new List<KBaseGun>();


    private int kActiveGunIndex = 0;

    private Transform kTransform;
	
	// Use this for initialization
	void Start () 
    {
        
	}
	
	// Update is called once per frame
	void Update () 
    {
    }
    
    private bool IsGunInVaildAngleOfShoot()
    {
        Quaternion pos = kGunHolder.rotation;
        // The rotation's w is rounded to one decimal, so raw values from about -0.05 up to 0.15
        // pass.
        float y        = Mathf.Round(pos.w * 10f) / 10f;
        
        if(y >= 0f && y <= 0.1f)
        {
            return true;
        }
        return false;
    }

    public void SetDepthAsPerDirection(float direction, float depth = 0f)
    {
        Vector3 kLocalPosition = kUserGunList[kActiveGunIndex].kLocalPosition;

        // Facing right puts the gun at +depth on Z and facing left at -depth; other values keep
        // its stored z.
        if (direction == 1)
        {
            kLocalPosition.z = depth;
        }
        else if (direction == -1)
        {
            kLocalPosition.z = -depth;
        }

        kUserGunList[kActiveGunIndex].kLocalPosition = kLocalPosition;
    }
    
	public void Shoot(float direction)
	{
        
        KBaseGun gun = kUserGunList[kActiveGunIndex];
      
		
		if(gun != null)
		{
			// Only 1 means right; any other value fires to the left.
			gun.kDirectionOfTheBarrel = direction == 1 ? KEnumBaseGunBarrelDirection.K_RIGHT : KEnumBaseGunBarrelDirection.K_LEFT;
            gun.Shoot();
        }
	}
	
	public void AddGun(KBaseGun gun)
	{
		kUserGunList.Add(gun);
	}
	
	public void RemoveGun(KBaseGun gun)
	{
		int index = kUserGunList.IndexOf(gun);
		if (index >= 0)
		{
			RemoveGun(index);
		}
	}
	
	/// <summary>
	/// Removing before the active index shifts kActiveGunIndex down with it; if the index would
	/// end up past the end it is clamped to the last gun.
	/// </summary>
	public void RemoveGun(int index)
	{
		kUserGunList.RemoveAt(index);
		// Keeps the index on the same gun: with gun 2 active, removing gun 0 moves the index to 1.
		// Removing the active last gun of three leaves index 2 past the end, so it becomes 1; an
		// empty list gives 0.
		if (index < kActiveGunIndex)
		{
			kActiveGunIndex--;
		}
		else if (kActiveGunIndex >= kUserGunList.Count)
		{
			kActiveGunIndex = Mathf.Max(0, kUserGunList.Count - 1);
		}
	}
	
	public void ChangeGun(int index)
    {

        // Out-of-range indices are ignored. The outgoing gun is deactivated and released before
        // the new one is activated and attached at the holder's origin.
        if (index >= 0 && index < kUserGunList.Count)
        {
            if(kUserGunList[kActiveGunIndex] != null)
            {
                kUserGunList[kActiveGunIndex].kActive = false;
                kUserGunList[kActiveGunIndex].kParent = null;
            }

			kActiveGunIndex = index;
			
            if(kUserGunList[kActiveGunIndex] != null)
            {
                kUserGunList[kActiveGunIndex].kActive = true;
                kUserGunList[kActiveGunIndex].kTransform.parent = kGunHolder;
				kUserGunList[kActiveGunIndex].kLocalPosition = Vector3.zero;
            }
        }
	}
    
    public float GetRateOfFire()
    {
        if(kUserGunList[kActiveGunIndex] != null)
        {
            return kUserGunList[kActiveGunIndex].kRateOfFire;
        }
        
        // Returned when the active slot holds null.
        return 1f;
    }
}
