using UnityEngine;

/// <summary>
/// Organizes the start deploy of the particles intermittently
/// </summary>
public class KBeam : MonoBehaviour
{
    public bool kEmitOnStart;
	public bool kIsLoop;
	public ParticleSystem [] kParticles;
	public float kPauseDelay			= 2.0f;
	public float kStartDelay;
	public float kBeamDuration			= 3.0f;
	public float kAnimationSpeed		= 2.0f;
	public float xMultiplier;
	public float yMultiplier			= 1.0f;

	protected float kCounter			= 2.0f;
	protected Transform beam;
	protected AudioSource kAudio;
	protected Renderer kRenderer;

	protected Vector3 kScaleBuffer 		= Vector3.one;

	protected void Start()
	{
		// kStartDelay pushes the first flash later. For example, with a delay of 1 the counter
		// starts at 1.0, so the beam first appears after 0.9 s.
		kCounter -= kStartDelay;

		beam = transform.FindChild("Beam");

		if(beam != null)
		{
			kScaleBuffer = beam.localScale;
		}

		kAudio 		= GetComponent<AudioSource>();
		kRenderer 	= beam != null ? beam.GetComponent<Renderer>() : null;

		if(kEmitOnStart)
		{
			Emit(true);
		}
		else
		{
			Emit(false);
		}
	}

	public void Emit(bool state)
	{
		EmiteParticles(state);
		// Disabling the component stops Update, so the counter freezes until Emit(true) is called.
		enabled = state;
	}

	/// <summary>
	/// Handels the particle deployment
	/// </summary> 
	/// <remarks>
    /// (kCounter > 2f)   => Animates the beam material.
	/// (kCounter < 2f && kCounter > 1.9f)   => Enables the beam at 30% width, emits particles and plays the sound.
	/// (kCounter < 2.1f)   => Creates a 'jumping/flashing' effect by diactivating it.
    /// (kCounter < 2.2f)   => Enable the beam at 70% width and emits particles.
	/// (kCounter < 2.3f)   => 'Jumping/flashing' effect.
	/// (kCounter < 2.4f)   => Enable the beam at full width and emits particles.
    /// (kCounter > 2.4f + kBeamDuration)    => Deactivates the beam at it's end.     
	/// </remarks>
	protected void Update()
	{
		if(kCounter > 2.0f) matOffset();
	
		// A negative duration pins the counter at 2.35, inside the last flash step, so the beam
		// stays on at full width.
		if(kBeamDuration < 0)
		{
			kCounter = 2.35f;
		}
		else
		{
			kCounter += Time.deltaTime;
		}
	
		// Each step checks a 0.1-wide window in order. Between 2.4 and 2.4 + kBeamDuration no
		// branch runs, so the beam stays on.
		if(kCounter < 2f && kCounter > 1.9f)
		{
			if(beam != null)
			{
				Vector3 scale = beam.localScale;
				// Widths are taken from the scale saved in Start, not from the current scale. This
				// keeps the 30%, 70% and 100% steps from compounding.
				scale.x = scale.z = kScaleBuffer.x * 0.3f;
				beam.localScale = scale;
				beam.gameObject.SetActive(true);
			}

			EmiteParticles(true);
			
			if(kAudio != null)
			{
				kAudio.Play();
			}
		}
		else if(kCounter < 2.1f)
		{
			if(beam != null)
			{
				beam.gameObject.SetActive(false);
			}
			
			EmiteParticles(false);
		}
		else if(kCounter < 2.2f)
		{
			if(beam != null)
			{
				Vector3 scale = beam.localScale;
				scale.x = scale.z = kScaleBuffer.x * 0.7f;
				beam.localScale = scale;
				beam.gameObject.SetActive(true);
			}
			
			EmiteParticles(true);
		}
		else if(kCounter < 2.3f)
		{
			if(beam != null)
			{
				beam.gameObject.SetActive(false);
			}
			
			EmiteParticles(false);
		}
		else if(kCounter < 2.4f)
		{
			if(beam != null)
			{
				Vector3 scale = beam.localScale;
				scale.x = scale.z = kScaleBuffer.x;
				beam.localScale = scale;
				beam.gameObject.SetActive(true);
			}
			
			EmiteParticles(true);
		}
		else if(kCounter > 2.4f + kBeamDuration)
		{
			if(beam != null)
			{
				beam.gameObject.SetActive(false);
			}
			
			EmiteParticles(false);
			
			if(kAudio)
			{
				kAudio.Stop();
			}
			
			// For example, with kPauseDelay = 2 the counter restarts at 0, giving 1.9 s until the
			// next first flash.
			kCounter = -kPauseDelay + 2f;

			OnEnd();
		}
	}

	protected virtual void OnEnd()
	{
		if(!kIsLoop)
		{
			Emit(false);
		}
	}

	/// <summary>
	///	Animaites the material of the beam on the x- and y-axis.
	/// </summary>
	protected void matOffset()
	{
		if(kRenderer != null)
		{
			Vector2 matOffset = kRenderer.sharedMaterial.mainTextureOffset;
			// Reads the offset from the instanced material but writes it to the shared one, so
			// every renderer using that material scrolls too.
			matOffset.x = (kRenderer.material.mainTextureOffset.x + kAnimationSpeed * Time.deltaTime * xMultiplier) % 1;
			matOffset.y = (kRenderer.material.mainTextureOffset.y + kAnimationSpeed * Time.deltaTime * yMultiplier) % 1;
			kRenderer.sharedMaterial.mainTextureOffset = matOffset;
		}
	}
	
	protected void EmiteParticles(bool emit)
	{
		// kParticles must be assigned, or this throws on Length.
		for(int i=0; i<kParticles.Length; i++)
		{
			if(kParticles[i] != null)
			{
				kParticles[i].enableEmission = emit;
			}
		}
	}
}
