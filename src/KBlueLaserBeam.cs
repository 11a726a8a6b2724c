/*
 * Drives a beam's visuals through a short timed flicker and then keeps its texture scrolling.
 * Start takes the KBotCat as target, hides the child named "Beam" and records that child's scale.
 * The overridden KBaseBeam hooks receive the beam's start, its elapsed time, its end and a hit.
 * kIsBeamUpdated, a field inherited from the base class, stops the flicker once the full-width
 * beam is shown.
 */
using UnityEngine;

public class KBlueLaserBeam : KBaseBeam{

	public float kTextureScrollSpeed = 2.0f;
	public float kTextureOffsetX;
	public float kTextureOffsetY = 1.0f;

	public ParticleSystem[] kParticles;

	private Vector3 scaleBuffer;
	private Transform kBeam;
	private Renderer kBeamRenderer;

	public override void Start()
	{
		base.Start();

		kTarget 		= FindObjectOfType(typeof(KBotCat)) as KBotCat;

		EmitParticles(false);

		kBeam 			= transform.FindChild("Beam");
		kBeam.gameObject.active = false;
		// This recorded scale is the reference for the 30%, 70% and full widths used during the
		// warm-up.
		scaleBuffer 	= kBeam.localScale;
		kBeamRenderer 	= kBeam.GetComponent<Renderer>();
	}
	#region - - - - - - Inherit Functions - - - - - -
	protected override void OnBeamStart ()
	{
		if(kBeamStartAudioSource != null)
			kBeamStartAudioSource.Play();
	}


	protected override void OnBeamUpdate (float time)
	{
		// Scrolling starts after 0.2 s and continues on every later call.
		if(time > 0.2f)
		{
			ScrollTexture();
		}

		if(!kIsBeamUpdated)
		{
			// Warm-up by elapsed time: up to 0.1 s the beam is at 30% width, 0.1–0.2 s hidden,
			// 0.2–0.3 s at 70%, 0.3–0.4 s hidden, 0.4–0.5 s at full width, after which the
			// sequence ends.
			if(time > 0 && time < 0.1f)
			{
				Vector3 scale = kBeam.localScale;
				// Only x and z change, so the beam gets thicker while its length along y stays the
				// same.
				scale.x = scale.z = scaleBuffer.x * 0.3f;
				kBeam.localScale =  scale;
				kBeam.gameObject.active = true;

				EmitParticles(true);
			}
			else if(time < 0.2f)
			{
				kBeam.gameObject.active = false;

				EmitParticles(false);

			}
			else if(time < 0.3f)
			{
				Vector3 scale = kBeam.localScale;
				scale.x = scale.z = scaleBuffer.x* 0.7f;
				kBeam.localScale = scale;
				kBeam.gameObject.active = true;

				EmitParticles(true);
			}
			else if(time < 0.4f)
			{
				kBeam.gameObject.active = false;

				EmitParticles(false);
			}
			else if(time < 0.5f)
			{
				Vector3 scale = kBeam.localScale;
				scale.x = scale.z = scaleBuffer.x;
				kBeam.localScale = scale;
				kBeam.gameObject.active = true;

				EmitParticles(true);
				// Marks the warm-up as done, so later calls only scroll the texture.
				kIsBeamUpdated = true;
			}
		}
	}

	protected override void OnBeamEnd ()
	{
		kBeam.gameObject.active = false;
		EmitParticles(false);
	}

	protected override void OnHitTarget(TalreLorEntity target)
	{
		((KBotCat)kTarget).OnHit(kDamage);
	}
	#endregion
	#region - - - - - - Texture And Particles - - - - - -
	private void ScrollTexture()
	{
		Vector2 offset			= kBeamRenderer.sharedMaterial.mainTextureOffset;
		// Adds speed times frame time times the per-axis factor and wraps with % 1; e.g. 0.9 plus
		// 2 * 0.1 * 1 gives 1.1, which wraps to about 0.1. kTextureOffsetX defaults to 0, so by
		// default only y scrolls.
		offset.x				= (kBeamRenderer.material.mainTextureOffset.x + 
									kTextureScrollSpeed * Time.deltaTime * kTextureOffsetX) % 1.0f;

		offset.y				= (kBeamRenderer.material.mainTextureOffset.y + kTextureScrollSpeed * 
									Time.deltaTime * kTextureOffsetY) % 1.0f;

		// Writing to sharedMaterial changes every renderer that uses this material.
		kBeamRenderer.sharedMaterial.mainTextureOffset = offset;
	}

	private void EmitParticles(bool emit)
	{
		// Null entries in kParticles are skipped.
		for(int i = 0; i < kParticles.Length; i++)
		{
			if(kParticles[i] != null)
				kParticles[i].enableEmission = emit;
		}
	}
	#endregion

}
