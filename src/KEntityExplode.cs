/*
 * Debris that flies apart: on emit it activates, plays any AudioSource, gives each rigidbody a
 * random impulse at the emit point, then schedules its own Destroy.
 */
using UnityEngine;

/// <summary>
/// K entity explode.
/// </summary>
public class KEntityExplode : KBaseEntityDebris
{
	public float kDuration				= 1.0f;
	public float kForce					= 1.0f;
	public Vector3 kForceDirection		= new Vector3(1,1,1);
	
	protected override void OnEmit(Vector3 position) 
	{
		kActive = true;

		AudioSource audio = GetComponent<AudioSource>();

		if(audio != null)
		{
			audio.Play();
		}

		kPosition = position;

		for(int i=0;i<kDebrisList.Count;i++)
		{
			KEntityDebrisInfo info = kDebrisList[i];

			if(!info.kCollider)
			{
				continue;
			}

			if(info.kRigidbody != null)
			{
				Vector3 force = kForceDirection;
				// With kForce 2 and direction (1,1,1), x lands in −1..1, y in 1..2, and z stays 1.
				force.x *= Random.Range(-kForce/2f, kForce/2f);
				force.y *= Random.Range(kForce/2f, kForce);

				// Velocity is zeroed first so a reused piece doesn't keep motion from an earlier
				// emit.
				info.kRigidbody.velocity = Vector3.zero;
				
				info.kRigidbody.AddForceAtPosition(force, kPosition, ForceMode.Impulse);
			}
		}
		
		// After kDuration, Destroy runs and the base restores every piece's pose.
		Destroy(kDuration);
	}
}
