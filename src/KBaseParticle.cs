/*
 * Particle wrapper that caches every ParticleSystem under the object and turns their emission on
 * or off together. It can also emit for a fixed time, using a delayed call to switch emission back
 * off.
 */
using UnityEngine;

public abstract class KBaseParticle : TalreLorEntity 
{
	protected ParticleSystem[] kParticles;
	
	public override void Awake()
	{
		base.Awake();
		
		// GetComponentsInChildren also returns a ParticleSystem on this object itself, and the
		// array is fixed from Awake on.
		kParticles = GetComponentsInChildren<ParticleSystem>();
	}
	
	public virtual void Emit(bool state = true)
	{
		EmitParticles(state);
	}
	
	public virtual void EmitForSeconds(float second)
	{
		Emit();
		// EmitFalse is called by its name as a string, so renaming that method silently stops the
		// timed switch-off.
		Invoke("EmitFalse", second);
	}
	
	public virtual void EmitRepeating(float second, int count)
	{
		
	}
	
	public ParticleSystem GetParticle(int index)
	{
		// Out-of-range indexes, including negative ones, return null instead of throwing.
		if(index >= 0 && index < kParticles.Length)
		{
			return kParticles[index];
		}
		
		return null;
	}
	
	public ParticleSystem GetParticle(string name)
	{
		// A bare name matches only direct children; deeper children need a slash-separated path.
		Transform child = kTransform.FindChild(name);
		
		if(child != null)
		{
			return child.GetComponent<ParticleSystem>();
		}
		
		return null;
	}

	protected void EmitFalse()
	{
		Emit(false);
	}
	
	protected virtual void EmitParticles(bool emit)
	{
		for(int i = 0; i < kParticles.Length; i++)
		{
			// Null entries, such as destroyed systems, are skipped.
			if(kParticles[i] != null)
			{
				kParticles[i].enableEmission = emit;
			}
		}		
	}
}
