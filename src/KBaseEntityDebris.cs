/*
 * Pooled debris base that records where each collider sits at creation and puts it back on
 * destroy. Awake fills the list through OnCreate before base setup runs, then marks the entity
 * inactive. Emit hands the position to the overridable OnEmit. Destroy runs base cleanup first and
 * then OnReset.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// K base entity debris.
/// </summary>
public abstract class KBaseEntityDebris: KPooledGameEntity
{
	/// <summary>
	/// One entry per collider found at creation; subclasses read it when emitting.
	/// </summary>
	protected List<KEntityDebrisInfo> kDebrisList	= new List<KEntityDebrisInfo>();

	protected KBaseEntityDebris() 
	{ }
	
	public override void Awake() 
	{
		// Runs before base.Awake so the list already exists, and kActive is cleared after so the
		// debris starts idle.
		OnCreate();
		base.Awake();
		kActive = false;
	}
	
	/// <summary>
	/// Emit the specified position.
	/// </summary>
	/// <param name='position'>
	/// Position.
	/// </param>
	public void Emit(Vector3 position)
	{
		OnEmit(position);
	}

	protected virtual void OnCreate()
	{
		// Includes colliders on this object as well as its children.
		Collider[] list = GetComponentsInChildren<Collider>();

		for(int i=0;i<list.Length;i++)
		{
			KEntityDebrisInfo info = new KEntityDebrisInfo();

			info.kCollider = list[i];

			if(info.kCollider != null)
			{
				info.kStartLocalPosition = info.kCollider.transform.localPosition;
				info.kStartLocalRotation = info.kCollider.transform.localRotation;

				info.kRigidbody = info.kCollider.GetComponent<Rigidbody>();
			}

			kDebrisList.Add(info);
		}
	}

	protected virtual void OnEmit(Vector3 position)
	{}

	public override void Destroy() 
	{
		base.Destroy();

		OnReset();
	}
	
	/// <summary>
	/// Reset this instance.
	/// </summary>
	protected virtual void OnReset()
	{
		// Only local position and rotation are restored; rigidbody velocity is left as the emit
		// set it.
		for(int i=0;i<kDebrisList.Count;i++)
		{
			KEntityDebrisInfo info = kDebrisList[i];
			
			if(info.kCollider != null)
			{
                info.kCollider.transform.localPosition = info.kStartLocalPosition;
				info.kCollider.transform.localRotation = info.kStartLocalRotation;
			}
		}
	}
}
