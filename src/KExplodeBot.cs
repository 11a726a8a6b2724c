/*
 * Plays a debris explosion from a pooled object. OnCreate, run from Awake, records each debris
 * piece's starting local pose and rigidbody. Explode restores those poses, plays any attached
 * audio, throws each piece with a random impulse from the given point, and then calls Destroy with
 * kDuration. Pieces without a collider are skipped throughout.
 */
using UnityEngine;
using System;

[Serializable]
public class KBotsDebris
{
	public Collider kCollider;

	[HideInInspector]
	public Rigidbody kRigidbody;

	[HideInInspector]
	public Vector3 kStartLocalPosition = Vector3.zero;

	[HideInInspector]
	public Quaternion kStartLocalRotation = Quaternion.identity;

	public KBotsDebris()
	{
	}
}

public class KExplodeBot : KPooledGameEntity
{
	public KBotsDebris[] kDebris;

	private AudioSource audio;

	public float kDuration = 1f;
	public float kPower = 10f;
	public Vector3 kForceDirection = new Vector3(1f, 1f, 0f);

	public KExplodeBot()
	{
	}

	public override void Awake()
	{
		base.Awake();
		OnCreate();
	}

	public void OnCreate()
	{
		kActive = false;

		KBotsDebris[] debrisArray = kDebris;
		for (int i = 0; i < debrisArray.Length; i++)
		{
			KBotsDebris debris = debrisArray[i];
			if (debris.kCollider != null)
			{
				debris.kStartLocalPosition = debris.kCollider.transform.localPosition;
				debris.kStartLocalRotation = debris.kCollider.transform.localRotation;
				debris.kRigidbody = debris.kCollider.GetComponent<Rigidbody>();
			}
		}

		audio = base.GetComponent<AudioSource>();
	}

	public void Explode(Vector3 position)
	{
		// Poses recorded in OnCreate are restored first, so a reused pooled object starts every
		// explosion from the same layout.
		Reset();
		kActive = true;

		if (audio != null)
		{
			audio.Play();
		}

		kPosition = position;

		KBotsDebris[] debrisArray = kDebris;
		for (int i = 0; i < debrisArray.Length; i++)
		{
			KBotsDebris debris = debrisArray[i];
			if (!debris.kCollider)
				continue;

			if (debris.kRigidbody != null)
			{
				Vector3 forceComponent = kForceDirection;
				// With kForceDirection (1, 1, 0) and kPower 10, the x impulse lies between -5 and
				// 5 and the y impulse between 5 and 10; z keeps kForceDirection.z unscaled.
				forceComponent.x *= UnityEngine.Random.Range(-kPower / 2f, kPower / 2f);
				forceComponent.y *= UnityEngine.Random.Range(kPower / 2f, kPower);

				debris.kRigidbody.AddForceAtPosition(forceComponent, kPosition, ForceMode.Impulse);
			}
		}

		Destroy(kDuration);
	}

	public void Reset()
	{
		KBotsDebris[] debrisArray = kDebris;
		for (int i = 0; i < debrisArray.Length; i++)
		{
			KBotsDebris debris = debrisArray[i];
			if (debris.kCollider != null)
			{
				debris.kCollider.transform.localPosition = debris.kStartLocalPosition;
				debris.kCollider.transform.localRotation = debris.kStartLocalRotation;
			}
		}
	}
}
