/*
 * Snapshot of one collider state's feet, head and side raycast settings. Each Add method replaces
 * its array with fresh RaycastCollider objects holding copied fields, so later edits to the source
 * objects don't change the snapshot. Change writes the stored values back into a controller's
 * matching arrays by index. All three arrays must be set before Change, and the controller's
 * arrays must be at least as long as each stored one.
 */
using UnityEngine;

/// <summary>
/// Stores the k raycast collider bond state.
/// </summary>
[System.Serializable]
public class KCharacterStateRayCastColliderBound
{
	/// <summary>
	/// Key that lookups compare against the requested state.
	/// </summary>
	public KEnumCharacterColliderState  state;
	
	/// <summary>
	/// Null until AddFeets runs and again after Remove.
	/// </summary>
	public RaycastCollider[] kFeetColliders		= null;
	public RaycastCollider[] kHeadColliders		= null;
	public RaycastCollider[] kSideColliders		= null;
	
	public KCharacterStateRayCastColliderBound()
	{}

	/// <summary>
	/// Adds the feets.
	/// </summary>
	/// <param name='feetcolliders'>
	/// Feetcolliders.
	/// </param>
	public void AddFeets(RaycastCollider[] feetcolliders)
	{
		// The old snapshot is discarded even if the new array turns out empty.
		kFeetColliders = null;
		
		// A null argument throws here; an empty one leaves a zero-length array.
		int size = feetcolliders.Length;
		kFeetColliders = new RaycastCollider[size];
		
		for(int i=0; i<size; i++)
		{
			RaycastCollider collider = feetcolliders[i];
			
			// Null source slots stay null and are skipped later in Change.
			if( collider != null)
			{
				kFeetColliders[i] = new RaycastCollider();
				
				// set collider infomation
				CopyInfo(kFeetColliders[i], collider);
			}
		}
	}

	/// <summary>
	/// Adds the heads.
	/// </summary>
	/// <param name='headcolliders'>
	/// Headcolliders.
	/// </param>
	public void AddHeads(RaycastCollider[] headcolliders)
	{
		kHeadColliders = null;
		
		int size = headcolliders.Length;
		kHeadColliders = new RaycastCollider[size];
		
		for(int i=0; i<size; i++)
		{
			RaycastCollider collider = headcolliders[i];
			
			if( collider != null)
			{
				kHeadColliders[i] = new RaycastCollider();
				
				// set collider infomation
				CopyInfo(kHeadColliders[i], collider);
			}
		}
	}

	/// <summary>
	/// Adds the sides.
	/// </summary>
	/// <param name='sidecolliders'>
	/// Sidecolliders.
	/// </param>
	public void AddSides(RaycastCollider[] sidecolliders)
	{
		kSideColliders = null;
		
		int size = sidecolliders.Length;
		kSideColliders = new RaycastCollider[size];
		
		for(int i=0; i<size; i++)
		{
			RaycastCollider collider = sidecolliders[i];
			
			if( collider != null)
			{
				kSideColliders[i] = new RaycastCollider();
				
				// set collider infomation
				CopyInfo(kSideColliders[i], collider);
			}
		}
	}

	/// <summary>
	/// Copies four fields; transform is a reference, so both objects point at the same Transform.
	/// </summary>
	private void CopyInfo(RaycastCollider thisinfo, RaycastCollider collider)
	{
		thisinfo.distance	= collider.distance;
		thisinfo.direction	= collider.direction;
		thisinfo.transform	= collider.transform;
		thisinfo.offset		= collider.offset;
	}

	/// <summary>
	/// After this, Change throws until all three Add methods are called again.
	/// </summary>
	public void Remove()
	{
		kFeetColliders = null;
		kHeadColliders = null;
		kSideColliders = null;
	}

	/// <summary>
	/// Change the specified controller.
	/// </summary>
	/// <param name='controller'>
	/// Controller.
	/// </param>
	public void Change(RaycastCharacterController controller)
	{
		// Stored entries are copied into the controller's existing objects, not swapped in, so
		// references the controller holds stay valid.
		int size = kFeetColliders.Length;
		
		for(int i=0; i<size; i++)
		{
			if(kFeetColliders[i] != null)
				CopyInfo(controller.feetColliders[i], kFeetColliders[i]);
		}
		
		size = kHeadColliders.Length;
		
		for(int i=0; i<size; i++)
		{
			if(kHeadColliders[i] != null)
				CopyInfo(controller.headColliders[i], kHeadColliders[i]);
		}
		
		size = kSideColliders.Length;
		
		for(int i=0; i<size; i++)
		{
			if(kSideColliders[i] != null)
				CopyInfo(controller.sides[i], kSideColliders[i]);
		}
	}
}
