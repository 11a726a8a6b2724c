/*
 * Pooled explosion effect whose fireball start size can be set, and which plays its own
 * AudioSource each time the object is enabled.
 */
using UnityEngine;

public class KBotExplodeEffect : KPooledGameEntity 
{
	public ParticleSystem kFireBallParticle;
	public float kDuration = 1f;
	public float kStartFireBallSize = 1.2f;
	
	public void SetFirBallSize(float size)
	{
		if(kFireBallParticle != null)
		{
			kFireBallParticle.startSize = size;
		}
	}
	
	public void OnEnable()
	{
		// Without an AudioSource on the same object, the explosion is silent.
		AudioSource audio = GetComponent<AudioSource>();
		if(audio != null)
		{
			audio.Play();
		}
	}
}
