// Stand-in for Unity's built-in components and assets: Camera, Physics and colliders, renderers, materials, particles, Animator, textures.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Camera : Behaviour
	{
		float m_aspect = -1f;
		public bool orthographic { get; set; }
		public float orthographicSize { get; set; } = 5f;
		public float fieldOfView { get; set; } = 60f;
		public float nearClipPlane { get; set; } = 0.3f;
		public float farClipPlane { get; set; } = 1000f;
		/// <summary>Viewport rectangle (0..1).</summary>
		public Rect rect { get; set; } = new Rect(0, 0, 1, 1);
		/// <summary>Width / height of the pixel rectangle unless set.</summary>
		public float aspect { get { return m_aspect > 0f ? m_aspect : (float)pixelWidth / Math.Max(pixelHeight, 1); } set { m_aspect = value; } }
		public void ResetAspect() { m_aspect = -1f; }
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
		public Vector3 point { get; internal set; }
		public float distance { get; internal set; }
	}

	/// <summary>Rays against the enabled colliders of active objects in the mask's layers; the nearest hit wins.</summary>
	public static class Physics
	{
		public const int IgnoreRaycastLayer = 4, DefaultRaycastLayers = ~4, AllLayers = -1;
		public static bool Raycast(Ray ray, out RaycastHit hitInfo) { return Raycast(ray, out hitInfo, float.PositiveInfinity, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance) { return Raycast(ray, out hitInfo, maxDistance, DefaultRaycastLayers); }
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
						hitInfo.distance = d;
						hitInfo.point = ray.GetPoint(d);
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
		public bool enabled { get; set; } = true;
		public string sortingLayerName { get; set; } = "Default";
		public int sortingOrder { get; set; }
		public Material sharedMaterial { get { return m_materials.Length > 0 ? m_materials[0] : null; } set { m_materials = new Material[] { value }; } }
		public Material[] sharedMaterials { get { return (Material[])m_materials.Clone(); } set { m_materials = (Material[])value.Clone(); } }
		public Material material { get { Own(); return sharedMaterial; } set { sharedMaterial = value; instanced = true; } }
		public Material[] materials { get { Own(); return sharedMaterials; } set { sharedMaterials = value; instanced = true; } }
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
		public bool flipY { get; set; }
	}

	public class ParticleSystem : Component
	{
		public Color startColor { get; set; } = Color.white;
		public float startDelay { get; set; }
		public float startSize { get; set; } = 1f;
		public bool isPlaying { get; private set; }
		public void Play(bool withChildren = true) { Set(withChildren, true); }
		public void Stop(bool withChildren = true) { Set(withChildren, false); }
		void Set(bool withChildren, bool on)
		{
			if (!withChildren)
				isPlaying = on;
			else
				foreach (ParticleSystem p in GetComponentsInChildren<ParticleSystem>(true))
					p.isPlaying = on;
		}
	}

	/// <summary>Keeps the parameters set on it; a trigger reads as a true bool until reset.</summary>
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> values = new Dictionary<string, object>();
		public float speed { get; set; } = 1f;
		T Get<T>(string name) { object v; return values.TryGetValue(name, out v) && v is T ? (T)v : default(T); }
		public void SetInteger(string name, int value) { values[name] = value; }
		public int GetInteger(string name) { return Get<int>(name); }
		public void SetFloat(string name, float value) { values[name] = value; }
		public float GetFloat(string name) { return Get<float>(name); }
		public void SetBool(string name, bool value) { values[name] = value; }
		public bool GetBool(string name) { return Get<bool>(name); }
		public void SetTrigger(string name) { values[name] = true; }
		public void ResetTrigger(string name) { values[name] = false; }
	}

	public class Texture : Object
	{
		internal int w, h;
		public virtual int width { get { return w; } set { w = value; } }
		public virtual int height { get { return h; } set { h = value; } }
	}

	public class Texture2D : Texture
	{
		public Texture2D(int width, int height) { w = width; h = height; }
		/// <summary>Takes the size from PNG data; accepts JPEG without reading its size; anything else fails (8x8).</summary>
		public bool LoadImage(byte[] data)
		{
			if (data != null && data.Length >= 24 && data[0] == 0x89 && data[1] == 'P' && data[2] == 'N' && data[3] == 'G') {
				w = data[16] << 24 | data[17] << 16 | data[18] << 8 | data[19];
				h = data[20] << 24 | data[21] << 16 | data[22] << 8 | data[23];
				return true;
			}
			if (data != null && data.Length >= 2 && data[0] == 0xFF && data[1] == 0xD8)
				return true;
			w = h = 8;
			return false;
		}
	}

	public class AssetBundle : Object
	{
		internal AssetBundle() { }
	}
}
