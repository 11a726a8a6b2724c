/*
 * Particle effect type that adds nothing to its KBaseParticle base.
 */
using UnityEngine;

public class BeamWakeParticle : KBaseParticle 
{
	
}
