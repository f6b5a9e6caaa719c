// Stand-in for Unity's built-in components and assets: Camera, Physics and colliders, renderers, materials, particles, Animator, textures.
using System;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		/// <summary>Viewport rectangle (0..1).</summary>
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		/// <summary>Width / height of the pixel rectangle.</summary>
		public float aspect { get { return (float)pixelWidth / Math.Max(pixelHeight, 1); } }
		public int pixelWidth { get { return (int)(Screen.width * rect.width); } }
		public int pixelHeight { get { return (int)(Screen.height * rect.height); } }

		/// <summary>The enabled camera on an active object tagged "MainCamera", else the first enabled camera.</summary>
		public static Camera main {
			get {
				Camera first = null;
				foreach (GameObject go in EngineHost.objects.ToArray()) {
					Camera c = go.GetComponent<Camera>();
					if (c == null || !c.isActiveAndEnabled)
						continue;
					if (go.tag == "MainCamera")
						return c;
					if (first == null)
						first = c;
				}
				// Unity returns null when no enabled camera is tagged "MainCamera"; this stub
				// falls back to the first enabled camera it finds, whatever its tag.
				return first;
			}
		}

		/// <summary>Screen pixel to the camera's unscaled (x, y) offsets and forward direction.</summary>
		Vector3 Offset(Vector3 pos, float dist)
		{
			float nx = pos.x / Math.Max(pixelWidth, 1) * 2f - 1f, ny = pos.y / Math.Max(pixelHeight, 1) * 2f - 1f;
			float hh = orthographic ? orthographicSize : (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f) * dist;
			return new Vector3(nx * hh * aspect, ny * hh, dist);
		}
		public Ray ScreenPointToRay(Vector3 pos)
		{
			Transform t = transform;
			Vector3 o = t.position + t.rotation * Offset(pos, nearClipPlane);
			return new Ray(o, orthographic ? t.forward : o - t.position);
		}
	}

	public struct RaycastHit
	{
		internal Collider m_collider;
		public Collider collider { get { return m_collider; } }
		public Transform transform { get { return m_collider == null ? null : m_collider.transform; } }
	}

	/// <summary>Rays against the enabled colliders of active objects in the mask's layers; the nearest hit wins.</summary>
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~4;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask)
		{
			hitInfo = new RaycastHit();
			float best = maxDistance;
			bool hit = false;
			foreach (GameObject go in EngineHost.objects.ToArray()) {
				if ((layerMask & (1 << go.layer)) == 0 || !go.activeInHierarchy)
					continue;
				foreach (Collider c in go.GetComponents<Collider>()) {
					float d;
					if (c.enabled && c.Intersect(ray, out d) && d <= best) {
						best = d;
						hit = true;
						hitInfo.m_collider = c;
					}
				}
			}
			return hit;
		}
	}

	public class Collider : Component
	{
		public bool enabled { get; set; } = true;
		internal virtual bool Intersect(Ray ray, out float distance) { distance = 0; return false; }
	}

	public class BoxCollider : Collider
	{
		public Vector3 center { get; set; }
		public Vector3 size { get; set; } = Vector3.one;

		/// <summary>Slab test in the box's local space; a ray that starts inside does not hit, as in Unity.</summary>
		internal override bool Intersect(Ray ray, out float distance)
		{
			Transform t = transform;
			Vector3 o = t.InverseTransformPoint(ray.origin), d = t.InverseTransformPoint(ray.origin + ray.direction) - o;
			Vector3 min = center - size / 2f, max = center + size / 2f;
			float near = float.NegativeInfinity, far = float.PositiveInfinity;
			distance = 0;
			for (int i = 0; i < 3; i++) {
				float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
				float lo = i == 0 ? min.x : i == 1 ? min.y : min.z, hi = i == 0 ? max.x : i == 1 ? max.y : max.z;
				if (Math.Abs(di) < 1e-9f) {
					if (oi < lo || oi > hi)
						return false;
					continue;
				}
				float a = (lo - oi) / di, b = (hi - oi) / di;
				near = Math.Max(near, Math.Min(a, b));
				far = Math.Min(far, Math.Max(a, b));
			}
			if (near > far || near < 0f)
				return false;
			distance = near;
			return true;
		}
	}

	public class Material : Object
	{
		public Color color { get; set; } = Color.white;
		public int renderQueue { get; set; } = 2000;
		public Texture mainTexture { get; set; }
		internal Material(string name) { m_name = name; }
		public Material(Material source)
		{
			m_name = source.m_name;
			color = source.color;
			renderQueue = source.renderQueue;
			mainTexture = source.mainTexture;
		}
	}

	/// <summary>Reading material/materials gives this renderer its own copies first, as Unity does.</summary>
	public class Renderer : Component
	{
		Material[] m_materials = { new Material("Default-Material") };
		[NonSerialized] bool instanced;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } }
		public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } }
		public Material material { get { Own(); return sharedMaterial; } }
		public Material[] materials { get { Own(); return sharedMaterials; } }
		void Own()
		{
			if (instanced)
				return;
			instanced = true;
			for (int i = 0; i < m_materials.Length; i++)
				if (m_materials[i] != null)
					m_materials[i] = new Material(m_materials[i]) { name = m_materials[i].name + " (Instance)" };
		}
	}

	public class SpriteRenderer : Renderer
	{
		public Color color { get; set; } = Color.white;
		public bool flipX { get; set; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startDelay { get; set; }
		public float startSize { get; set; } = 1f;
	}

	/// <summary>Nothing is animated, so the parameters set on it are not kept.</summary>
	public class Animator : Behaviour
	{
		public void SetInteger(string name, int value) { }
		public void SetTrigger(string name) { }
	}

	public class Texture : Object
	{
	}

	public class Texture2D : Texture
	{
		/// <summary>
		/// The width and height are ignored in this stub, unlike Unity's Texture2D, which keeps
		/// them as its width and height.
		/// </summary>
		public Texture2D(int width, int height) { }
	}

	public class AssetBundle : Object
	{
	}
}
