// Stand-in for the Unity engine (not Unity's code): Camera with orthographic and perspective projection, and the
// render step that sends OnPreRender/OnPostRender and OnBecameVisible/OnBecameInvisible. Nothing is drawn.
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic;
		public float orthographicSize = 5.0f;
		public float fieldOfView = 60.0f;
		public float nearClipPlane = 0.3f;
		public float farClipPlane = 1000.0f;
		public float depth;
		public int cullingMask = -1;
		public Rect rect = new Rect(0.0f, 0.0f, 1.0f, 1.0f);
		float m_Aspect = -1.0f;

		public static Camera main
		{
			get
			{
				foreach (Camera c in SortedCameras())
				{
					if (c.CompareTag("MainCamera"))
						return c;
				}
				return null;
			}
		}

		public Rect pixelRect
		{
			get { return new Rect(rect.x * Screen.width, rect.y * Screen.height, rect.width * Screen.width, rect.height * Screen.height); }
		}

		public int pixelHeight { get { return (int)pixelRect.height; } }

		public float aspect
		{
			get { return m_Aspect > 0.0f ? m_Aspect : pixelRect.width / pixelRect.height; }
			set { m_Aspect = value; }
		}

		/// <summary>Half the view's height at distance z from the camera.</summary>
		float HalfHeight(float z)
		{
			return orthographic ? orthographicSize : z * Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
		}

		public Vector3 ViewportToWorldPoint(Vector3 position)
		{
			float h = HalfHeight(position.z);
			Vector3 local = new Vector3((position.x * 2.0f - 1.0f) * h * aspect, (position.y * 2.0f - 1.0f) * h, position.z);
			return transform.position + transform.rotation * local;
		}

		public Vector3 WorldToViewportPoint(Vector3 position)
		{
			Vector3 local = Quaternion.Inverse(transform.rotation) * (position - transform.position);
			float h = HalfHeight(local.z);
			if (h == 0.0f)
				return new Vector3(0.5f, 0.5f, local.z);
			return new Vector3((local.x / (h * aspect) + 1.0f) * 0.5f, (local.y / h + 1.0f) * 0.5f, local.z);
		}

		public Vector3 ScreenToViewportPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3((position.x - r.x) / r.width, (position.y - r.y) / r.height, position.z);
		}

		public Vector3 ViewportToScreenPoint(Vector3 position)
		{
			Rect r = pixelRect;
			return new Vector3(position.x * r.width + r.x, position.y * r.height + r.y, position.z);
		}

		public Vector3 ScreenToWorldPoint(Vector3 position)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(position));
		}

		public Vector3 WorldToScreenPoint(Vector3 position)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(position));
		}

		public Ray ViewportPointToRay(Vector3 position)
		{
			Vector3 origin = ViewportToWorldPoint(new Vector3(position.x, position.y, nearClipPlane));
			Vector3 direction = orthographic ? transform.forward : origin - transform.position;
			return new Ray(origin, direction);
		}

		public Ray ScreenPointToRay(Vector3 position)
		{
			return ViewportPointToRay(ScreenToViewportPoint(position));
		}

		/// <summary>Whether world bounds lie at least partly inside the view volume.</summary>
		internal bool Sees(Bounds b)
		{
			Vector3 min = b.min, max = b.max;
			bool left = true, right = true, below = true, above = true, near = true, far = true;
			for (int i = 0; i < 8; i++)
			{
				Vector3 corner = new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z);
				Vector3 v = WorldToViewportPoint(corner);
				left &= v.x < 0.0f; right &= v.x > 1.0f;
				below &= v.y < 0.0f; above &= v.y > 1.0f;
				near &= v.z < nearClipPlane; far &= v.z > farClipPlane;
			}
			return !(left || right || below || above || near || far);
		}

		internal static List<Camera> SortedCameras()
		{
			List<Camera> list = Engine.LiveComponents<Camera>();
			list.RemoveAll(c => !c.enabled);
			list.Sort((a, b) => b.depth.CompareTo(a.depth));
			return list;
		}

		/// <summary>The render step of a frame: cameras from the lowest depth up.</summary>
		internal static void RenderAll()
		{
			List<Camera> cameras = SortedCameras();
			cameras.Reverse();
			// Here every camera gets OnPreRender before any gets OnPostRender. In Unity, each
			// camera's OnPreRender and OnPostRender bracket its own rendering before the next
			// camera starts.
			foreach (Camera c in cameras)
				Engine.SendToObject(c.gameObject, "OnPreRender");
			foreach (Renderer r in Engine.LiveComponents<Renderer>())
			{
				bool visible = false;
				if (r.enabled)
				{
					Bounds b = r.bounds;
					foreach (Camera c in cameras)
					{
						if ((c.cullingMask & (1 << r.gameObject.layer)) != 0 && c.Sees(b))
						{
							visible = true;
							break;
						}
					}
				}
				if (visible != r.m_Visible)
				{
					r.m_Visible = visible;
					Engine.SendToObject(r.gameObject, visible ? "OnBecameVisible" : "OnBecameInvisible");
				}
			}
			foreach (Camera c in cameras)
				Engine.SendToObject(c.gameObject, "OnPostRender");
		}
	}

	public class Renderer : Component
	{
		internal bool m_Enabled = true;
		internal bool m_Visible;
		internal Material[] m_Materials = { };
		bool m_MaterialOwned;

		public bool enabled
		{
			get { return m_Enabled; }
			set { m_Enabled = value; }
		}

		/// <summary>A clone shares the materials until it asks for its own.</summary>
		internal override void EngineCloned()
		{
			m_MaterialOwned = false;
			m_Visible = false;
		}

		public Material sharedMaterial
		{
			get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
			set { m_Materials = new[] { value }; m_MaterialOwned = false; }
		}

		/// <summary>The renderer's own copy of its material, made on first use as Unity does.</summary>
		public Material material
		{
			get
			{
				if (m_Materials.Length == 0 || m_Materials[0] == null)
					m_Materials = new[] { new Material((Shader)null) };
				else if (!m_MaterialOwned)
					m_Materials[0] = new Material(m_Materials[0]);
				m_MaterialOwned = true;
				return m_Materials[0];
			}
			set { sharedMaterial = value; m_MaterialOwned = true; }
		}

		/// <summary>World bounds: the mesh of a MeshFilter beside it, else a unit box scaled by the transform.</summary>
		public Bounds bounds
		{
			get
			{
				MeshFilter filter = GetComponent<MeshFilter>();
				Mesh mesh = filter == null ? null : filter.sharedMesh;
				Bounds local = mesh == null ? new Bounds(Vector3.zero, Vector3.one) : mesh.bounds;
				Vector3 min = local.min, max = local.max;
				Bounds world = new Bounds(transform.TransformPoint(min), Vector3.zero);
				for (int i = 1; i < 8; i++)
					world.Encapsulate(transform.TransformPoint(new Vector3((i & 1) != 0 ? max.x : min.x, (i & 2) != 0 ? max.y : min.y, (i & 4) != 0 ? max.z : min.z)));
				return world;
			}
		}
	}

	public class MeshRenderer : Renderer
	{
	}
}
