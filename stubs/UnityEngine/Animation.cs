// Stand-in for the Unity engine (not Unity's code): the legacy Animation with its clips, states, wrap modes, queues and AnimationEvents, and a plain Animator; time advances, nothing is posed.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public enum WrapMode
	{
		Once = 1,
		Loop = 2,
		PingPong = 4,
		Default = 0,
		ClampForever = 8,
		Clamp = 1
	}

	public enum PlayMode
	{
		StopSameLayer = 0,
		StopAll = 4
	}

	public enum QueueMode
	{
		CompleteOthers = 0,
		PlayNow = 2
	}

	public enum AnimationBlendMode
	{
		Blend = 0,
		Additive = 1
	}

	/// <summary>A reference to an object the engine keeps; true in a condition when it is not null.</summary>
	public class TrackedReference
	{
		public static implicit operator bool(TrackedReference reference)
		{
			return !ReferenceEquals(reference, null);
		}
	}

	public sealed class AnimationEvent
	{
		public string functionName = "";
		public string stringParameter = "";
		public float floatParameter;
		public int intParameter;
		public Object objectReferenceParameter;
		public float time;
		public SendMessageOptions messageOptions = SendMessageOptions.RequireReceiver;

		public AnimationEvent()
		{
		}
	}

	public sealed class AnimationClip : Object
	{
		internal List<AnimationEvent> m_Events = new List<AnimationEvent>();
		float m_Length = 1.0f;

		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>A blank clip, one second long unless length is set.</summary>
		public AnimationClip()
		{
		}

		/// <summary>Seconds; settable in the stand-in, as the clip has no art.</summary>
		public float length
		{
			get { return m_Length; }
			set { m_Length = value < 0.0f ? 0.0f : value; }
		}

		public void AddEvent(AnimationEvent evt)
		{
			if (evt != null)
				m_Events.Add(evt);
		}
	}

	public sealed class AnimationState : TrackedReference
	{
		internal AnimationClip m_Clip;
		internal bool m_Enabled;
		/// <summary>Events at the current time fire on the next step (the state has just started).</summary>
		internal bool m_FromStart;
		internal float m_Time;
		internal readonly List<KeyValuePair<Transform, bool>> m_Mixing = new List<KeyValuePair<Transform, bool>>();
		string m_Name;

		public float weight;
		public WrapMode wrapMode;
		public float speed = 1.0f;
		public int layer;
		public AnimationBlendMode blendMode = AnimationBlendMode.Blend;

		internal AnimationState(Animation animation, AnimationClip clip, string name)
		{
			m_Clip = clip;
			m_Name = name;
			wrapMode = clip.wrapMode;
		}

		public string name { get { return m_Name; } set { m_Name = value; } }
		public float length { get { return Object.IsNull(m_Clip) ? 0.0f : m_Clip.length; } }

		/// <summary>Whether the state plays; false pauses it where it is (Stop also rewinds).</summary>
		public bool enabled
		{
			get { return m_Enabled; }
			set
			{
				if (value && !m_Enabled)
					m_FromStart = true;
				m_Enabled = value;
			}
		}

		/// <summary>Seconds from the clip's start; as in Unity it goes on growing past the length while a Loop, PingPong
		/// or ClampForever state plays (normalizedTime above 1).</summary>
		public float time
		{
			get { return m_Time; }
			set { m_Time = value; }
		}

		public void AddMixingTransform(Transform mix, bool recursive)
		{
			RemoveMixingTransform(mix);
			m_Mixing.Add(new KeyValuePair<Transform, bool>(mix, recursive));
		}

		public void RemoveMixingTransform(Transform mix)
		{
			m_Mixing.RemoveAll(p => p.Key == mix);
		}
	}

	public sealed class Animation : Behaviour, IEnumerable
	{
		sealed class Queued
		{
			public AnimationState state;
			public PlayMode mode;
		}

		List<AnimationState> m_States = new List<AnimationState>();
		List<Queued> m_Queue = new List<Queued>();
		/// <summary>The default clip, played by Play() and, with playAutomatically, when the component is enabled.</summary>
		public AnimationClip clip;
		public bool playAutomatically = true;
		public WrapMode wrapMode = WrapMode.Default;

		/// <summary>A clone gets fresh states of its own on the same clips.</summary>
		internal override void EngineCloned()
		{
			List<AnimationState> source = m_States;
			m_States = new List<AnimationState>();
			foreach (AnimationState s in source)
				m_States.Add(new AnimationState(this, s.m_Clip, s.name));
			m_Queue = new List<Queued>();
		}

		List<AnimationState> States
		{
			get { return m_States; }
		}

		AnimationState Find(string name)
		{
			foreach (AnimationState s in States)
			{
				if (s.name == name)
					return s;
			}
			if (!Object.IsNull(clip) && clip.name == name && name != null)
			{
				AddClip(clip, name);
				return Find(name);
			}
			return null;
		}

		/// <summary>The state of a clip by name; a name with no clip gets a blank one-second placeholder clip, so that
		/// scripts naming clips the scene would hold still run.</summary>
		public AnimationState this[string name]
		{
			get
			{
				AnimationState s = Find(name);
				if (s == null && name != null)
				{
					AnimationClip placeholder = new AnimationClip();
					placeholder.name = name;
					AddClip(placeholder, name);
					s = Find(name);
				}
				return s;
			}
		}

		public IEnumerator GetEnumerator()
		{
			return States.ToArray().GetEnumerator();
		}

		public bool IsPlaying(string name)
		{
			AnimationState s = Find(name);
			return s != null && s.m_Enabled;
		}

		#region clips
		public void AddClip(AnimationClip clip, string newName)
		{
			if (Object.IsNull(clip))
			{
				Debug.LogError("AddClip: the clip is null");
				return;
			}
			List<AnimationState> states = States;
			AnimationState s = new AnimationState(this, clip, newName);
			int i = states.FindIndex(x => x.name == newName);
			if (i >= 0)
			{
				m_Queue.RemoveAll(q => q.state == states[i]);
				states[i] = s;
			}
			else
				states.Add(s);
		}

		/// <summary>The clip added under name (or the placeholder that this[name] made); null for a name never added, as Unity.</summary>
		public AnimationClip GetClip(string name)
		{
			AnimationState s = Find(name);
			return s == null ? null : s.m_Clip;
		}
		#endregion

		#region play
		static void StopState(AnimationState s)
		{
			s.m_Enabled = false;
			s.m_FromStart = false;
			s.m_Time = 0.0f;
			s.weight = 0.0f;
		}

		static void StartState(AnimationState s)
		{
			if (!s.m_Enabled)
			{
				s.m_Enabled = true;
				s.m_FromStart = true;
			}
			s.weight = 1.0f;
		}

		void StopOthers(AnimationState state, PlayMode mode, bool dropQueued)
		{
			foreach (AnimationState s in States)
			{
				if (s != state && s.m_Enabled && (mode == PlayMode.StopAll || s.layer == state.layer))
					StopState(s);
			}
			if (dropQueued)
				m_Queue.RemoveAll(q => mode == PlayMode.StopAll || q.state.layer == state.layer);
		}

		public bool Play() { return Play(PlayMode.StopSameLayer); }

		public bool Play(PlayMode mode)
		{
			if (Object.IsNull(clip))
				return false;
			return Play(clip.name, mode);
		}

		public bool Play(string animation) { return Play(animation, PlayMode.StopSameLayer); }

		/// <summary>Plays at once, stopping the others of its layer (or all); a state that plays already is not rewound.</summary>
		public bool Play(string animation, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return false;
			StopOthers(s, mode, true);
			StartState(s);
			return true;
		}

		public void CrossFade(string animation) { CrossFade(animation, 0.3f, PlayMode.StopSameLayer); }
		public void CrossFade(string animation, float fadeLength) { CrossFade(animation, fadeLength, PlayMode.StopSameLayer); }

		/// <summary>Switches at once: the faded-out states stop (weight 0), the faded-in one plays at weight 1.</summary>
		public void CrossFade(string animation, float fadeLength, PlayMode mode)
		{
			Play(animation, mode);
		}

		public AnimationState CrossFadeQueued(string animation) { return CrossFadeQueued(animation, 0.3f, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength) { return CrossFadeQueued(animation, fadeLength, QueueMode.CompleteOthers, PlayMode.StopSameLayer); }
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue) { return CrossFadeQueued(animation, fadeLength, queue, PlayMode.StopSameLayer); }

		/// <summary>PlayNow plays at once; CompleteOthers starts the state when nothing plays in its layer (in any layer
		/// for StopAll), which is at once if nothing does. Returns the state (Unity returns a queued copy of it).</summary>
		public AnimationState CrossFadeQueued(string animation, float fadeLength, QueueMode queue, PlayMode mode)
		{
			AnimationState s = this[animation];
			if (s == null)
				return null;
			if (queue == QueueMode.PlayNow)
				Play(animation, mode);
			else if (!Busy(s, mode))
			{
				StopOthers(s, mode, false);
				StartState(s);
			}
			else
				m_Queue.Add(new Queued { state = s, mode = mode });
			return s;
		}

		bool Busy(AnimationState state, PlayMode mode)
		{
			foreach (AnimationState s in States)
			{
				if (s.m_Enabled && (mode == PlayMode.StopAll || s.layer == state.layer))
					return true;
			}
			return false;
		}

		/// <summary>Stops and rewinds every state and drops what was queued.</summary>
		public void Stop()
		{
			foreach (AnimationState s in States)
				StopState(s);
			m_Queue.Clear();
		}

		public void Stop(string name)
		{
			AnimationState s = Find(name);
			if (s == null)
				return;
			StopState(s);
			m_Queue.RemoveAll(q => q.state == s);
		}

		public void SyncLayer(int layer) { }
		#endregion

		#region time and events
		internal override void EngineEnable()
		{
			if (playAutomatically && !Object.IsNull(clip))
				Play();
		}

		/// <summary>Advances each playing state by Time.deltaTime * speed, applies its wrap mode, fires the events passed,
		/// then starts what was queued once its layer is free.</summary>
		internal override void EngineUpdate()
		{
			if (!m_Enabled)
				return;
			float dt = Time.deltaTime;
			foreach (AnimationState s in States.ToArray())
			{
				if (s.m_Enabled && m_States.Contains(s))
					Advance(s, dt);
				if (m_Destroyed || !m_GameObject.activeInHierarchy)
					return;
			}
			foreach (Queued q in m_Queue.ToArray())
			{
				if (!m_Queue.Contains(q) || Busy(q.state, q.mode))
					continue;
				m_Queue.Remove(q);
				StopOthers(q.state, q.mode, false);
				q.state.m_Time = 0.0f;
				StartState(q.state);
			}
		}

		void Advance(AnimationState s, float dt)
		{
			float length = s.length;
			WrapMode mode = s.wrapMode != WrapMode.Default ? s.wrapMode : wrapMode;
			float t0 = s.m_Time, t1 = t0 + dt * s.speed;
			bool fromStart = s.m_FromStart, ends = false;
			s.m_FromStart = false;
			if (mode != WrapMode.Loop && mode != WrapMode.PingPong && mode != WrapMode.ClampForever)
			{
				if (s.speed >= 0.0f && t1 >= length)
				{
					t1 = length;
					ends = true;
				}
				else if (s.speed < 0.0f && t1 <= 0.0f)
				{
					t1 = 0.0f;
					ends = true;
				}
			}
			s.m_Time = t1;
			FireEvents(s, mode, length, t0, t1, fromStart);
			if (ends && s.m_Enabled && s.m_Time == t1)
				StopState(s);
		}

		void FireEvents(AnimationState s, WrapMode mode, float length, float t0, float t1, bool fromStart)
		{
			if (Object.IsNull(s.m_Clip) || s.m_Clip.m_Events.Count == 0 || (t0 == t1 && !fromStart))
				return;
			bool forward = t1 >= t0;
			float lo = Math.Min(t0, t1), hi = Math.Max(t0, t1);
			List<KeyValuePair<float, AnimationEvent>> hits = new List<KeyValuePair<float, AnimationEvent>>();
			Action<float, AnimationEvent> test = (at, e) =>
			{
				bool inside = forward ? (at > t0 || (fromStart && at == t0)) && at <= t1 : (at < t0 || (fromStart && at == t0)) && at >= t1;
				if (inside && !hits.Exists(h => h.Key == at && h.Value == e))
					hits.Add(new KeyValuePair<float, AnimationEvent>(at, e));
			};
			foreach (AnimationEvent e in s.m_Clip.m_Events)
			{
				if ((mode == WrapMode.Loop || mode == WrapMode.PingPong) && length > 0.0f)
				{
					float local = Mathf.Clamp(e.time, 0.0f, length);
					long first = (long)Math.Floor(lo / length), last = Math.Min((long)Math.Floor(hi / length), first + 10000);
					for (long c = first; c <= last; c++)
						test(c * length + (mode == WrapMode.PingPong && (c & 1) != 0 ? length - local : local), e);
				}
				else
					test(e.time, e);
			}
			hits.Sort((a, b) => forward ? a.Key.CompareTo(b.Key) : b.Key.CompareTo(a.Key));
			foreach (KeyValuePair<float, AnimationEvent> h in hits)
			{
				if (!s.m_Enabled || m_Destroyed || m_GameObject == null || !m_GameObject.activeInHierarchy)
					return;
				Deliver(h.Value, s);
			}
		}

		/// <summary>Sends the event's function to the object's behaviours, each given the parameter its method takes:
		/// the AnimationEvent itself, its stringParameter, floatParameter, intParameter or objectReferenceParameter.</summary>
		void Deliver(AnimationEvent e, AnimationState s)
		{
			string name = e.functionName;
			if (string.IsNullOrEmpty(name))
			{
				Debug.LogError("AnimationEvent has no function name specified!");
				return;
			}
			bool received = false;
			foreach (Component c in m_GameObject.m_Components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_Destroyed)
					continue;
				MethodInfo m = Receiver(mb.GetType(), name, 1) ?? Receiver(mb.GetType(), name, 0);
				if (m == null)
					continue;
				received = true;
				ParameterInfo[] ps = m.GetParameters();
				object result = Engine.CallMethod(mb, name, ps.Length == 0 ? null : Argument(ps[0].ParameterType, e), true);
				IEnumerator routine = result as IEnumerator;
				if (routine != null)
					Engine.StartCoroutine(mb, routine, name);
			}
			if (!received && e.messageOptions == SendMessageOptions.RequireReceiver)
				Debug.LogError("'" + name + "' AnimationEvent has no receiver! Are you missing a component?");
		}

		/// <summary>The method that Engine.CallMethod would pick (the same search).</summary>
		static MethodInfo Receiver(Type type, string name, int arity)
		{
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				foreach (MethodInfo m in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length == arity)
						return m;
				}
			}
			return null;
		}

		static object Argument(Type type, AnimationEvent e)
		{
			if (type.IsAssignableFrom(typeof(AnimationEvent)))
				return e;
			if (type == typeof(string))
				return e.stringParameter;
			if (type == typeof(float) || type == typeof(double) || type == typeof(decimal))
				return e.floatParameter;
			if (typeof(Object).IsAssignableFrom(type))
				return type.IsInstanceOfType(e.objectReferenceParameter) ? e.objectReferenceParameter : null;
			if (type.IsPrimitive || type.IsEnum)
				return e.intParameter;
			return null;
		}
		#endregion
	}

	/// <summary>A plain Animator: the state last asked for, its normalised time (states taken as one second long) and the
	/// parameters by name. There is no controller.</summary>
	public sealed class Animator : Behaviour
	{
		readonly Dictionary<string, int> m_Ints = new Dictionary<string, int>();
		string m_State = "";
		float m_StateTime;

		public float speed = 1.0f;

		internal override void EngineUpdate()
		{
			if (m_Enabled && m_State.Length > 0)
				m_StateTime += Time.deltaTime * speed;
		}

		public void Play(string stateName) { Play(stateName, -1, float.NegativeInfinity); }

		/// <summary>normalizedTime negative infinity keeps the time when the state plays already, else starts it at 0.</summary>
		public void Play(string stateName, int layer, float normalizedTime)
		{
			Enter(stateName, layer, normalizedTime);
		}

		public void CrossFade(string stateName, float transitionDuration) { CrossFade(stateName, transitionDuration, -1, float.NegativeInfinity); }

		/// <summary>Switches at once, as Play does; the fade length is kept.</summary>
		public void CrossFade(string stateName, float transitionDuration, int layer, float normalizedTime)
		{
			Enter(stateName, layer, normalizedTime);
		}

		void Enter(string stateName, int layer, float normalizedTime)
		{
			stateName = stateName ?? "";
			if (!float.IsNegativeInfinity(normalizedTime))
				m_StateTime = normalizedTime;
			else if (stateName != m_State)
				m_StateTime = 0.0f;
			m_State = stateName;
		}

		public void SetInteger(string name, int value) { m_Ints[name] = value; }
	}
}
