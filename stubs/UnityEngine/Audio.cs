// Stand-in for the Unity engine (not Unity's code): AudioClip, AudioSource and AudioListener; playback is timed on unscaled time, no sound is made.
namespace UnityEngine
{
	public sealed class AudioClip : Object
	{
		float m_Length = 1.0f;

		/// <summary>A blank clip, one second long unless length is set.</summary>
		public AudioClip()
		{
		}

		public AudioClip(string name, float length)
		{
			this.name = name;
			m_Length = length;
		}

		/// <summary>Seconds; settable in the stand-in, as the clip has no data.</summary>
		public float length
		{
			get { return m_Length; }
			set { m_Length = value < 0.0f ? 0.0f : value; }
		}
	}

	public sealed class AudioListener : Behaviour
	{
		static float s_Volume = 1.0f;

		/// <summary>While true, sources that do not ignore the listener's pause stand still.</summary>
		public static bool pause;

		public static float volume
		{
			get { return s_Volume; }
			set { s_Volume = Mathf.Clamp01(value); }
		}
	}

	public sealed class AudioSource : Behaviour
	{
		AudioClip m_Clip;
		float m_Volume = 1.0f;
		float m_Time, m_Delay;
		bool m_Playing, m_Paused;

		public float pitch = 1.0f;
		public bool mute;
		public bool loop;
		public bool playOnAwake = true;
		public bool ignoreListenerPause;

		/// <summary>A clone starts stopped.</summary>
		internal override void EngineCloned()
		{
			m_Playing = m_Paused = false;
			m_Time = m_Delay = 0.0f;
		}

		/// <summary>Changing the clip stops what plays and rewinds.</summary>
		public AudioClip clip
		{
			get { return m_Clip; }
			set
			{
				if (ReferenceEquals(m_Clip, value))
					return;
				m_Clip = value;
				m_Playing = m_Paused = false;
				m_Time = m_Delay = 0.0f;
			}
		}

		public float volume
		{
			get { return m_Volume; }
			set { m_Volume = Mathf.Clamp01(value); }
		}

		/// <summary>The playback position in seconds, kept by Pause, reset by Stop and at the clip's end.</summary>
		public float time
		{
			get { return m_Time; }
			set
			{
				float length = Object.IsNull(m_Clip) ? 0.0f : m_Clip.length;
				m_Time = Mathf.Clamp(value, 0.0f, length);
			}
		}

		/// <summary>True from Play until the clip's length has passed in unscaled time (for ever when looping); false while paused.</summary>
		public bool isPlaying
		{
			get { return m_Playing && !m_Paused; }
		}

		internal override void EngineEnable()
		{
			if (playOnAwake && !Object.IsNull(m_Clip))
				Play();
		}

		internal override void EngineDisable()
		{
			m_Playing = m_Paused = false;
			m_Time = m_Delay = 0.0f;
		}

		internal override void EngineUpdate()
		{
			if (!m_Playing || m_Paused || !m_Enabled || (AudioListener.pause && !ignoreListenerPause))
				return;
			float dt = Time.unscaledDeltaTime;
			if (m_Delay > 0.0f)
			{
				m_Delay -= dt;
				if (m_Delay > 0.0f)
					return;
				dt = -m_Delay;
				m_Delay = 0.0f;
			}
			if (Object.IsNull(m_Clip))
			{
				m_Playing = false;
				m_Time = 0.0f;
				return;
			}
			float length = m_Clip.length;
			m_Time += dt * Mathf.Abs(pitch);
			if (m_Time < length)
				return;
			if (loop && length > 0.0f)
				m_Time %= length;
			else if (loop)
				m_Time = 0.0f;
			else
			{
				m_Playing = false;
				m_Time = 0.0f;
			}
		}

		bool CanPlay()
		{
			if (isActiveAndEnabled)
				return true;
			Debug.LogWarning("Can not play a disabled audio source");
			return false;
		}

		/// <summary>Starts the clip: from the start if it was playing, else from time (where Pause left it or as set).</summary>
		public void Play()
		{
			if (!CanPlay() || Object.IsNull(m_Clip))
				return;
			if (m_Playing && !m_Paused)
				m_Time = 0.0f;
			m_Playing = true;
			m_Paused = false;
			m_Delay = 0.0f;
		}

		public void Stop()
		{
			m_Playing = m_Paused = false;
			m_Time = m_Delay = 0.0f;
		}

		public void Pause()
		{
			if (m_Playing)
				m_Paused = true;
		}

		/// <summary>Plays a clip over what plays; it changes neither clip nor isPlaying.</summary>
		public void PlayOneShot(AudioClip clip)
		{
			PlayOneShot(clip, 1.0f);
		}

		public void PlayOneShot(AudioClip clip, float volumeScale)
		{
			if (!CanPlay() || Object.IsNull(clip))
				return;
		}
	}
}
