// Stand-in for the Unity engine (not Unity's code): shaders, materials, meshes, text and line renderers, particle systems, Gizmos and GUI; state only, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Shader : Object
	{
		Shader()
		{
		}
	}

	public class Material : Object
	{
		/// <summary>The property values, in a holder shared by reference until its owner (by instance id) writes through it,
		/// so that Instantiate(material) keeps them.</summary>
		sealed class Properties
		{
			public Dictionary<string, Color> colors = new Dictionary<string, Color>();
			public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
			public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

			public Properties Copy()
			{
				Properties p = new Properties();
				p.colors = new Dictionary<string, Color>(colors);
				p.offsets = new Dictionary<string, Vector2>(offsets);
				p.scales = new Dictionary<string, Vector2>(scales);
				return p;
			}
		}

		Properties m_Properties = new Properties();

		public Shader shader;
		public int renderQueue = 2000;
		public string[] shaderKeywords = new string[0];

		Material()
		{
		}

		/// <summary>A clone has its own copy of the properties.</summary>
		internal override void EngineCloned()
		{
			m_Properties = m_Properties.Copy();
		}

		public Material(Shader shader) : this()
		{
			this.shader = shader;
		}

		/// <summary>A copy of every setting of source.</summary>
		public Material(Material source) : this()
		{
			if (Object.IsNull(source))
				return;
			name = source.name;
			shader = source.shader;
			renderQueue = source.renderQueue;
			shaderKeywords = (string[])source.shaderKeywords.Clone();
			m_Properties = source.Props.Copy();
		}

		Properties Props
		{
			get { return m_Properties; }
		}

		public Color color
		{
			get { return GetColor("_Color"); }
			set { SetColor("_Color", value); }
		}

		public Vector2 mainTextureOffset
		{
			get { return GetTextureOffset("_MainTex"); }
			set { SetTextureOffset("_MainTex", value); }
		}

		public Vector2 mainTextureScale
		{
			get { return GetTextureScale("_MainTex"); }
			set { SetTextureScale("_MainTex", value); }
		}

		/// <summary>True for "_Color" and "_MainTex" and for any property that was set.</summary>
		public bool HasProperty(string propertyName)
		{
			if (propertyName == "_Color" || propertyName == "_MainTex")
				return true;
			Properties p = Props;
			return p.colors.ContainsKey(propertyName) || p.offsets.ContainsKey(propertyName) || p.scales.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color) { Props.colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			if (Props.colors.TryGetValue(propertyName, out c))
				return c;
			return propertyName == "_Color" ? Color.white : Color.clear;
		}

		public void SetTextureOffset(string propertyName, Vector2 offset) { Props.offsets[propertyName] = offset; }

		public Vector2 GetTextureOffset(string propertyName)
		{
			Vector2 v;
			return Props.offsets.TryGetValue(propertyName, out v) ? v : Vector2.zero;
		}

		public void SetTextureScale(string propertyName, Vector2 scale) { Props.scales[propertyName] = scale; }

		public Vector2 GetTextureScale(string propertyName)
		{
			Vector2 v;
			return Props.scales.TryGetValue(propertyName, out v) ? v : Vector2.one;
		}
	}

	public sealed class Mesh : Object
	{
		Vector3[] m_Vertices = new Vector3[0];
		Vector3[] m_Normals = new Vector3[0];
		Vector4[] m_Tangents = new Vector4[0];
		Vector2[] m_Uv = new Vector2[0];
		Vector2[] m_Uv2 = new Vector2[0];
		Color[] m_Colors = new Color[0];
		int[] m_Triangles = new int[0];
		Bounds m_Bounds;
		/// <summary>Instance id of the MeshFilter whose own copy this is (0: nobody's).</summary>
		internal int m_OwnerFilter;

		public Mesh()
		{
		}

		static T[] Copy<T>(T[] a) { return a == null ? new T[0] : (T[])a.Clone(); }

		public Vector3[] vertices { get { return Copy(m_Vertices); } set { m_Vertices = Copy(value); } }
		public Vector3[] normals { get { return Copy(m_Normals); } set { m_Normals = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_Uv); } set { m_Uv = Copy(value); } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		/// <summary>Setting the triangles recalculates the bounds, as in Unity.</summary>
		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			// Indices are stored unchecked here, whereas Unity refuses triangles that refer past
			// the vertex array and logs an error.
			set { m_Triangles = Copy(value); RecalculateBounds(); }
		}

		public void Clear()
		{
			m_Vertices = new Vector3[0];
			m_Normals = new Vector3[0];
			m_Tangents = new Vector4[0];
			m_Uv = new Vector2[0];
			m_Uv2 = new Vector2[0];
			m_Colors = new Color[0];
			m_Triangles = new int[0];
			m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
		}

		public void RecalculateBounds()
		{
			if (m_Vertices.Length == 0)
			{
				m_Bounds = new Bounds(Vector3.zero, Vector3.zero);
				return;
			}
			Bounds b = new Bounds(m_Vertices[0], Vector3.zero);
			for (int i = 1; i < m_Vertices.Length; i++)
				b.Encapsulate(m_Vertices[i]);
			m_Bounds = b;
		}

		internal Mesh Duplicate()
		{
			Mesh m = new Mesh();
			m.name = name;
			m.m_Vertices = Copy(m_Vertices);
			m.m_Normals = Copy(m_Normals);
			m.m_Tangents = Copy(m_Tangents);
			m.m_Uv = Copy(m_Uv);
			m.m_Uv2 = Copy(m_Uv2);
			m.m_Colors = Copy(m_Colors);
			m.m_Triangles = Copy(m_Triangles);
			m.m_Bounds = m_Bounds;
			return m;
		}
	}

	public sealed class MeshFilter : Component
	{
		Mesh m_Mesh;

		public Mesh sharedMesh
		{
			get { return m_Mesh; }
			set { m_Mesh = value; }
		}

		/// <summary>The filter's own copy of the shared mesh, made on first use as Unity does; a mesh that nobody owns
		/// becomes this filter's own when assigned here.</summary>
		public Mesh mesh
		{
			get
			{
				if (Object.IsNull(m_Mesh))
				{
					m_Mesh = new Mesh();
					m_Mesh.m_OwnerFilter = GetInstanceID();
				}
				else if (m_Mesh.m_OwnerFilter != GetInstanceID())
				{
					Mesh copy = m_Mesh.Duplicate();
					copy.name = m_Mesh.name + " Instance";
					copy.m_OwnerFilter = GetInstanceID();
					m_Mesh = copy;
				}
				return m_Mesh;
			}
			set
			{
				m_Mesh = value;
				if (!Object.IsNull(value) && value.m_OwnerFilter == 0)
					value.m_OwnerFilter = GetInstanceID();
			}
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public float characterSize = 1.0f;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];

		public void SetVertexCount(int count)
		{
			Array.Resize(ref m_Positions, Math.Max(0, count));
		}

		public void SetPosition(int index, Vector3 position)
		{
			if (index < 0 || index >= m_Positions.Length)
			{
				Debug.LogError("LineRenderer.SetPosition index out of bounds!");
				return;
			}
			m_Positions[index] = position;
		}
	}

	public sealed class ParticleSystem : Component
	{
		bool m_Playing, m_Paused;
		float m_Time;

		public float duration = 5.0f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float startDelay;
		public float startSize = 1.0f;
		public float startLifetime = 5.0f;
		public float playbackSpeed = 1.0f;

		/// <summary>A clone starts stopped, with no particles of its own.</summary>
		internal override void EngineCloned()
		{
			m_Playing = m_Paused = false;
			m_Time = 0.0f;
		}

		internal override void EngineEnable()
		{
			if (playOnAwake)
				Play(false);
		}

		internal override void EngineUpdate()
		{
			if (m_Paused)
				return;
			float dt = Time.deltaTime * playbackSpeed;
			if (!m_Playing)
				return;
			m_Time += dt;
			if (!loop && m_Time >= startDelay + duration + startLifetime)
			{
				m_Playing = false;
				m_Time = 0.0f;
			}
			else if (loop && duration > 0.0f && m_Time >= startDelay + duration)
				m_Time -= duration;
		}

		List<ParticleSystem> Systems(bool withChildren)
		{
			List<ParticleSystem> list = new List<ParticleSystem>();
			if (withChildren && gameObject != null)
				list.AddRange(gameObject.GetComponentsInChildren<ParticleSystem>());
			if (!list.Contains(this))
				list.Insert(0, this);
			return list;
		}

		public void Play() { Play(true); }

		public void Play(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = true;
				p.m_Paused = false;
			}
		}
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name) { }
	}

	/// <summary>Immediate-mode GUI: nothing is drawn and nothing is clicked, so every control returns its input.</summary>
	public static class GUI
	{
		public static void BeginGroup(Rect position) { }
		public static void EndGroup() { }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
	}
}
