// Stand-in for the Unity engine (not Unity's code): shaders, textures, materials, meshes, text and line renderers, particle systems, Gizmos and GUI; state only, nothing drawn.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public enum TextAnchor
	{
		UpperLeft = 0,
		UpperCenter = 1,
		UpperRight = 2,
		MiddleLeft = 3,
		MiddleCenter = 4,
		MiddleRight = 5,
		LowerLeft = 6,
		LowerCenter = 7,
		LowerRight = 8
	}

	public enum TextAlignment
	{
		Left = 0,
		Center = 1,
		Right = 2
	}

	public enum FontStyle
	{
		Normal = 0,
		Bold = 1,
		Italic = 2,
		BoldAndItalic = 3
	}

	public enum TextureWrapMode
	{
		Repeat = 0,
		Clamp = 1
	}

	public enum FilterMode
	{
		Point = 0,
		Bilinear = 1,
		Trilinear = 2
	}

	public enum TextureFormat
	{
		Alpha8 = 1,
		ARGB4444 = 2,
		RGB24 = 3,
		RGBA32 = 4,
		ARGB32 = 5,
		RGB565 = 7
	}

	public sealed class Shader : Object
	{
		static readonly Dictionary<string, Shader> s_Shaders = new Dictionary<string, Shader>();

		public int maximumLOD = 1000;

		Shader()
		{
		}

		public bool isSupported { get { return true; } }

		/// <summary>A shader by name; every name is found (one shared Shader per name).</summary>
		public static Shader Find(string name)
		{
			Shader shader;
			if (name == null)
				return null;
			if (!s_Shaders.TryGetValue(name, out shader))
			{
				shader = new Shader();
				shader.name = name;
				s_Shaders[name] = shader;
			}
			return shader;
		}
	}

	public class Texture : Object
	{
		internal int m_Width, m_Height;

		public TextureWrapMode wrapMode;
		public FilterMode filterMode = FilterMode.Bilinear;
		public int anisoLevel = 1;

		public virtual int width { get { return m_Width; } set { m_Width = value; } }
		public virtual int height { get { return m_Height; } set { m_Height = value; } }
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels;

		public TextureFormat format = TextureFormat.ARGB32;

		Texture2D()
		{
		}

		public Texture2D(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
		}

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height)
		{
			this.format = format;
		}

		public int mipmapCount { get { return 1; } }

		public Color GetPixel(int x, int y)
		{
			if (m_Pixels == null || m_Pixels.Length == 0)
				return Color.clear;
			x = Mathf.Clamp(x, 0, m_Width - 1);
			y = Mathf.Clamp(y, 0, m_Height - 1);
			return m_Pixels[y * m_Width + x];
		}

		public void SetPixel(int x, int y, Color color)
		{
			if (m_Pixels != null && x >= 0 && y >= 0 && x < m_Width && y < m_Height)
				m_Pixels[y * m_Width + x] = color;
		}

		public Color[] GetPixels() { return m_Pixels == null ? new Color[0] : (Color[])m_Pixels.Clone(); }

		public void SetPixels(Color[] colors)
		{
			if (colors != null && m_Pixels != null)
				Array.Copy(colors, m_Pixels, Math.Min(colors.Length, m_Pixels.Length));
		}

		public void Apply() { }
		public void Apply(bool updateMipmaps) { }

		public bool Resize(int width, int height)
		{
			m_Width = width;
			m_Height = height;
			m_Pixels = new Color[Math.Max(0, width * height)];
			return true;
		}
	}

	public class Material : Object
	{
		/// <summary>The property values, in a holder shared by reference until its owner (by instance id) writes through it,
		/// so that Instantiate(material) keeps them.</summary>
		sealed class Properties
		{
			public Dictionary<string, Color> colors = new Dictionary<string, Color>();
			public Dictionary<string, float> floats = new Dictionary<string, float>();
			public Dictionary<string, Vector4> vectors = new Dictionary<string, Vector4>();
			public Dictionary<string, Texture> textures = new Dictionary<string, Texture>();
			public Dictionary<string, Vector2> offsets = new Dictionary<string, Vector2>();
			public Dictionary<string, Vector2> scales = new Dictionary<string, Vector2>();

			public Properties Copy()
			{
				Properties p = new Properties();
				p.colors = new Dictionary<string, Color>(colors);
				p.floats = new Dictionary<string, float>(floats);
				p.vectors = new Dictionary<string, Vector4>(vectors);
				p.textures = new Dictionary<string, Texture>(textures);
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

		public Texture mainTexture
		{
			get { return GetTexture("_MainTex"); }
			set { SetTexture("_MainTex", value); }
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
			return p.colors.ContainsKey(propertyName) || p.floats.ContainsKey(propertyName) || p.vectors.ContainsKey(propertyName)
				|| p.textures.ContainsKey(propertyName) || p.offsets.ContainsKey(propertyName) || p.scales.ContainsKey(propertyName);
		}

		public void SetColor(string propertyName, Color color) { Props.colors[propertyName] = color; }

		public Color GetColor(string propertyName)
		{
			Color c;
			if (Props.colors.TryGetValue(propertyName, out c))
				return c;
			return propertyName == "_Color" ? Color.white : Color.clear;
		}

		public void SetFloat(string propertyName, float value) { Props.floats[propertyName] = value; }

		public float GetFloat(string propertyName)
		{
			float f;
			return Props.floats.TryGetValue(propertyName, out f) ? f : 0.0f;
		}

		public void SetInt(string propertyName, int value) { SetFloat(propertyName, value); }
		public int GetInt(string propertyName) { return (int)GetFloat(propertyName); }

		public void SetVector(string propertyName, Vector4 vector) { Props.vectors[propertyName] = vector; }

		public Vector4 GetVector(string propertyName)
		{
			Vector4 v;
			return Props.vectors.TryGetValue(propertyName, out v) ? v : new Vector4(0.0f, 0.0f, 0.0f, 0.0f);
		}

		public void SetTexture(string propertyName, Texture texture) { Props.textures[propertyName] = texture; }

		public Texture GetTexture(string propertyName)
		{
			Texture t;
			return Props.textures.TryGetValue(propertyName, out t) ? t : null;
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

		public void CopyPropertiesFromMaterial(Material source)
		{
			if (!Object.IsNull(source))
			{
				m_Properties = source.Props.Copy();
			}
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
		public Vector4[] tangents { get { return Copy(m_Tangents); } set { m_Tangents = Copy(value); } }
		public Vector2[] uv { get { return Copy(m_Uv); } set { m_Uv = Copy(value); } }
		public Vector2[] uv2 { get { return Copy(m_Uv2); } set { m_Uv2 = Copy(value); } }
		public Color[] colors { get { return Copy(m_Colors); } set { m_Colors = Copy(value); } }
		public int vertexCount { get { return m_Vertices.Length; } }
		public int subMeshCount { get { return 1; } set { } }
		public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }

		/// <summary>Setting the triangles recalculates the bounds, as in Unity.</summary>
		public int[] triangles
		{
			get { return Copy(m_Triangles); }
			set { m_Triangles = Copy(value); RecalculateBounds(); }
		}

		public int[] GetTriangles(int submesh) { return triangles; }
		public void SetTriangles(int[] triangles, int submesh) { this.triangles = triangles; }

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

		public void Clear(bool keepVertexLayout) { Clear(); }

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

		/// <summary>Per-vertex normals: the normalised sum of the normals of the triangles that use the vertex.</summary>
		public void RecalculateNormals()
		{
			Vector3[] n = new Vector3[m_Vertices.Length];
			for (int i = 0; i + 2 < m_Triangles.Length; i += 3)
			{
				int a = m_Triangles[i], b = m_Triangles[i + 1], c = m_Triangles[i + 2];
				if (a < 0 || b < 0 || c < 0 || a >= n.Length || b >= n.Length || c >= n.Length)
					continue;
				Vector3 face = Vector3.Cross(m_Vertices[b] - m_Vertices[a], m_Vertices[c] - m_Vertices[a]);
				n[a] += face;
				n[b] += face;
				n[c] += face;
			}
			for (int i = 0; i < n.Length; i++)
				n[i] = Vector3.Normalize(n[i]);
			m_Normals = n;
		}

		public void RecalculateTangents() { }
		public void Optimize() { }
		public void MarkDynamic() { }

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

	public class Font : Object
	{
		public Material material;

		public Font()
		{
		}

		public Font(string name)
		{
			this.name = name;
		}
	}

	public sealed class TextMesh : Component
	{
		public string text = "";
		public Font font;
		public int fontSize;
		public FontStyle fontStyle;
		public float offsetZ;
		public TextAlignment alignment = TextAlignment.Left;
		public TextAnchor anchor = TextAnchor.UpperLeft;
		public float characterSize = 1.0f;
		public float lineSpacing = 1.0f;
		public float tabSize = 4.0f;
		public bool richText = true;
		public Color color = Color.white;
	}

	public sealed class LineRenderer : Renderer
	{
		Vector3[] m_Positions = new Vector3[2];
		float m_StartWidth = 1.0f, m_EndWidth = 1.0f;
		Color m_StartColor = Color.white, m_EndColor = Color.white;

		public bool useWorldSpace = true;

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

		/// <summary>A position set by SetPosition (for tests; later Unity versions have it too).</summary>
		public Vector3 GetPosition(int index)
		{
			return index >= 0 && index < m_Positions.Length ? m_Positions[index] : Vector3.zero;
		}

		/// <summary>The vertex count set by SetVertexCount (2 by default).</summary>
		public int positionCount { get { return m_Positions.Length; } }

		public void SetWidth(float start, float end)
		{
			m_StartWidth = start;
			m_EndWidth = end;
		}

		public void SetColors(Color start, Color end)
		{
			m_StartColor = start;
			m_EndColor = end;
		}

		public float startWidth { get { return m_StartWidth; } set { m_StartWidth = value; } }
		public float endWidth { get { return m_EndWidth; } set { m_EndWidth = value; } }
		public Color startColor { get { return m_StartColor; } set { m_StartColor = value; } }
		public Color endColor { get { return m_EndColor; } set { m_EndColor = value; } }
	}

	public sealed class ParticleSystem : Component
	{
		bool m_Playing, m_Paused;
		float m_Time, m_Clock;
		List<float> m_Deaths = new List<float>();

		public float duration = 5.0f;
		public bool loop = true;
		public bool playOnAwake = true;
		public bool enableEmission = true;
		public float emissionRate = 10.0f;
		public float startDelay;
		public float startSize = 1.0f;
		public float startSpeed = 5.0f;
		public float startLifetime = 5.0f;
		public float startRotation;
		public Color startColor = Color.white;
		public float gravityModifier;
		public float playbackSpeed = 1.0f;
		public int maxParticles = 1000;
		public uint randomSeed;

		/// <summary>A clone starts stopped, with no particles of its own.</summary>
		internal override void EngineCloned()
		{
			m_Playing = m_Paused = false;
			m_Time = 0.0f;
			m_Deaths = new List<float>();
		}

		public bool isPlaying { get { return m_Playing && !m_Paused; } }
		public bool isPaused { get { return m_Paused; } }
		public bool isStopped { get { return !m_Playing && !m_Paused; } }
		public float time { get { return m_Time; } set { m_Time = value; } }

		/// <summary>Particles made by Emit that are still alive (continuous emission is not counted).</summary>
		public int particleCount
		{
			get
			{
				m_Deaths.RemoveAll(d => d <= m_Clock);
				return m_Deaths.Count;
			}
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
			m_Clock += dt;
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

		public void Stop() { Stop(true); }

		public void Stop(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				p.m_Playing = p.m_Paused = false;
				p.m_Time = 0.0f;
			}
		}

		public void Pause() { Pause(true); }

		public void Pause(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Playing)
					p.m_Paused = true;
			}
		}

		public void Clear() { Clear(true); }

		public void Clear(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
				p.m_Deaths.Clear();
		}

		public void Emit(int count)
		{
			for (int i = 0; i < count && m_Deaths.Count < maxParticles; i++)
				m_Deaths.Add(m_Clock + startLifetime);
		}

		public bool IsAlive() { return IsAlive(true); }

		public bool IsAlive(bool withChildren)
		{
			foreach (ParticleSystem p in Systems(withChildren))
			{
				if (p.m_Playing || p.particleCount > 0)
					return true;
			}
			return false;
		}

		public void Simulate(float t) { m_Time += t; }
	}

	/// <summary>Editor drawing: nothing is drawn.</summary>
	public static class Gizmos
	{
		public static Color color = Color.white;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void DrawLine(Vector3 from, Vector3 to) { }
		public static void DrawRay(Ray r) { }
		public static void DrawRay(Vector3 from, Vector3 direction) { }
		public static void DrawWireCube(Vector3 center, Vector3 size) { }
		public static void DrawCube(Vector3 center, Vector3 size) { }
		public static void DrawWireSphere(Vector3 center, float radius) { }
		public static void DrawSphere(Vector3 center, float radius) { }
		public static void DrawIcon(Vector3 center, string name) { }
		public static void DrawIcon(Vector3 center, string name, bool allowScaling) { }
		public static void DrawGUITexture(Rect screenRect, Texture texture) { }
	}

	/// <summary>Immediate-mode GUI: nothing is drawn and nothing is clicked, so every control returns its input.</summary>
	public static class GUI
	{
		public static Color color = Color.white;
		public static Color backgroundColor = Color.white;
		public static Color contentColor = Color.white;
		public static bool enabled = true;
		public static int depth;
		public static Matrix4x4 matrix = Matrix4x4.identity;

		public static void BeginGroup(Rect position) { }
		public static void BeginGroup(Rect position, string text) { }
		public static void EndGroup() { }
		public static void Label(Rect position, string text) { }
		public static void Label(Rect position, Texture image) { }
		public static void Box(Rect position, string text) { }
		public static void DrawTexture(Rect position, Texture image) { }
		public static bool Button(Rect position, string text) { return false; }
		public static bool Button(Rect position, Texture image) { return false; }
		public static bool Toggle(Rect position, bool value, string text) { return value; }
		public static int SelectionGrid(Rect position, int selected, string[] texts, int xCount) { return selected; }
		public static int Toolbar(Rect position, int selected, string[] texts) { return selected; }
		public static string TextField(Rect position, string text) { return text; }
		public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue) { return value; }
		public static float VerticalSlider(Rect position, float value, float topValue, float bottomValue) { return value; }
	}
}
