/*
 * Defines door leaves that move by local position or by a single scale value, and two door bases
 * that snap every leaf to its closed or open end at Awake. Each info object has an instant Open or
 * Close and a per-frame Open(speed) or Close(speed). The per-frame versions step toward the target
 * and return true only once it is reached, so subclasses call them from Update until they report
 * completion. Awake runs after the base class has applied the starting state, and copies that
 * state into kDoorToOpen so the first Update keeps the leaves where they were placed.
 */
using UnityEngine;

[System.Serializable]
public class KBaseDoorInfo
{
	public Transform kDoorTransform;
	public Vector3 kClosePosition = Vector3.zero;
	public Vector3 kOpenPosiiton = Vector3.zero;

	/// <summary>
	/// Places the leaf at its open position at once; returns false only when no transform is
	/// assigned.
	/// </summary>
	public bool Open()
	{
		if(kDoorTransform != null)
		{
			kDoorTransform.localPosition = kOpenPosiiton;
			return true;
		}

		return false;
	}

	public bool Close()
	{
		if(kDoorTransform != null)
		{
			kDoorTransform.localPosition = kClosePosition;
			return true;
		}
		return false;
	}

	public bool Close(float speed)
	{
		if(kDoorTransform != null)
		{
			// step is the most distance allowed this frame; e.g. speed 2 with a 0.02 s frame moves
			// at most 0.04 units, and MoveTowards never overshoots, so the equality check below is
			// eventually met.
			float step = speed * Time.deltaTime;

			kDoorTransform.localPosition = Vector3.MoveTowards(kDoorTransform.localPosition, kClosePosition ,step);

			if(kDoorTransform.localPosition == kClosePosition)
			{
				return true;
			}
		}

		// Also returns false when no transform is assigned, so a caller waiting for true keeps
		// waiting.
		return false;
	}

	public bool Open(float speed)
	{
		if(kDoorTransform != null)
		{
			float step = speed * Time.deltaTime;

			kDoorTransform.localPosition = Vector3.MoveTowards(kDoorTransform.localPosition, kOpenPosiiton ,step);

			if(kDoorTransform.localPosition == kOpenPosiiton)
			{
				return true;
			}
		}

		return false;
	}
}

public abstract class KBaseDoor : KEntityDoor
{
	public KBaseDoorInfo[] kInfoOfTheDoors;

	public override void Awake()
	{
		base.Awake();

		// base.Awake has already set kDoorState from kDoorStateOnAwake, so a door that starts
		// locked also starts with its leaves closed.
		if(kDoorState == KBaseDoorState.K_CLOSE || kDoorState == KBaseDoorState.K_LOCKED)
		{
			for(int i = 0; i < kInfoOfTheDoors.Length; i++)
				kInfoOfTheDoors[i].Close();

			kDoorToOpen = false;
		}
		else
		{
			for(int i = 0; i < kInfoOfTheDoors.Length; i++)
				kInfoOfTheDoors[i].Open();
			kDoorToOpen = true;
		}
	}
}

[System.Serializable]
public class KBaseScaleDoorInfo
{
	public float kCloseScale = 0.1f;
	public float kOpenScale = 1.0f;
	/// <summary>
	/// The value GetScale returns; the Awake of KBaseScaleDoor sets it to one end before any
	/// stepping.
	/// </summary>
	private float kScaleOf = 0.1f;

	public bool Open()
	{
		kScaleOf = kOpenScale;
		return true;
	}

	public bool Close()
	{
		kScaleOf = kCloseScale;
		return true;
	}

	public float GetScale()
	{
		return kScaleOf;
	}

	public bool Close(float speed)
	{
		float step = speed * Time.deltaTime;
		
		// Mathf.MoveTowards clamps at the target; e.g. from 0.1 toward 1.0 with speed 5 and a 0.1
		// s frame the value goes 0.6, then 1.0, and true is returned on that second frame.
		kScaleOf = Mathf.MoveTowards(kScaleOf, kCloseScale ,step);
		
		if(kScaleOf == kCloseScale)
			return true;

		return false;
	}
	
	public bool Open(float speed)
	{
		float step = speed * Time.deltaTime;
		
		kScaleOf = Mathf.MoveTowards(kScaleOf, kOpenScale ,step);
		
		if(kScaleOf == kOpenScale)
			return true;
		
		return false;
	}
}

public class KBaseScaleDoor : KEntityDoor{

	public KBaseScaleDoorInfo[] kInfoOfTheDoors;

	public override void Awake()
	{
		base.Awake();
		
		if(kDoorState == KBaseDoorState.K_CLOSE || kDoorState == KBaseDoorState.K_LOCKED)
		{
			for(int i = 0; i < kInfoOfTheDoors.Length; i++)
				kInfoOfTheDoors[i].Close();
			
			kDoorToOpen = false;
		}
		else
		{
			for(int i = 0; i < kInfoOfTheDoors.Length; i++)
				kInfoOfTheDoors[i].Open();
			kDoorToOpen = true;
		}
	}
}
