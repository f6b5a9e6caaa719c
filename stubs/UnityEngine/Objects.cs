// Stand-in for UnityEngine.Object, Component, Behaviour and GameObject: the object tree, components, Instantiate and Destroy.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		static int lastId;
		internal string m_name = "";
		internal bool m_destroyed;
		int id = ++lastId;

		public virtual string name { get { return m_name; } set { m_name = value; } }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }
		public override bool Equals(object other) { return other == null ? m_destroyed : ReferenceEquals(this, other); }
		public override int GetHashCode() { return id; }

		/// <summary>A destroyed object equals null, as in Unity.</summary>
		public static bool operator ==(Object x, Object y)
		{
			bool xn = (object)x == null || x.m_destroyed, yn = (object)y == null || y.m_destroyed;
			return xn || yn ? xn && yn : ReferenceEquals(x, y);
		}
		public static bool operator !=(Object x, Object y) { return !(x == y); }

		/// <summary>Destroys at the end of the current (or next) frame.</summary>
		public static void Destroy(Object obj) { Destroy(obj, 0f); }
		public static void Destroy(Object obj, float t) { if ((object)obj != null) EngineHost.DestroyLater(obj, t); }
		public static void DestroyImmediate(Object obj) { if ((object)obj != null) EngineHost.DestroyNow(obj); }
		/// <summary>Keeps a root object (or a root object's component) when a scene is loaded singly.</summary>
		public static void DontDestroyOnLoad(Object target)
		{
			// This stub flags the object even when it has a parent, unlike Unity, which keeps only
			// root objects (or their components) and warns for the others.
			GameObject go = target as GameObject ?? (target is Component ? ((Component)target).gameObject : null);
			if (go != null)
				go.m_keep = true;
		}

		public static T Instantiate<T>(T original) where T : Object { return (T)Clone(original, null, true); }

		public static T FindObjectOfType<T>() where T : Object { return (T)FindObjectOfType(typeof(T)); }
		public static Object FindObjectOfType(Type type)
		{
			foreach (GameObject go in EngineHost.objects.ToArray()) {
				if (!go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					return go;
				Component c = go.GetComponent(type);
				if (c != null)
					return c;
			}
			return null;
		}

		/// <summary>
		/// Copies an object. For a GameObject or Component the whole tree is copied with its components'
		/// serialized fields (public fields; all fields of engine components); references into the tree
		/// point to the copies. The copy wakes (Awake, OnEnable) once it is built.
		/// </summary>
		static Object Clone(Object original, Transform parent, bool worldStays)
		{
			if (original == null)
				throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject src = original as GameObject ?? (original is Component ? ((Component)original).gameObject : null);
			if (src == null) {
				Object o = (Object)original.MemberwiseClone();
				o.id = ++lastId;
				o.m_name = original.m_name + "(Clone)";
				return o;
			}
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject copy;
			EngineHost.building++;
			try {
				copy = CopyTree(src, map);
				foreach (KeyValuePair<Object, Object> kv in map)
					if (kv.Key is Component && !(kv.Key is Transform))
						CopyFields(kv.Key, kv.Value, map);
				copy.m_name = src.m_name + "(Clone)";
				Transform t = copy.transform, st = src.transform;
				if (parent != null)
					t.SetParent(parent, false);
				if (parent == null || worldStays) {
					t.position = st.position;
					t.rotation = st.rotation;
				}
			} finally {
				EngineHost.building--;
			}
			if (copy.activeInHierarchy)
				EngineHost.Activate(copy, true);
			return original is GameObject ? copy : map[original];
		}

		static GameObject CopyTree(GameObject src, Dictionary<Object, Object> map)
		{
			GameObject g = new GameObject(src.m_name);
			g.layer = src.layer;
			g.tag = src.tag;
			g.m_active = src.m_active;
			map[src] = g;
			map[src.transform] = g.transform;
			g.transform.localPosition = src.transform.localPosition;
			g.transform.localRotation = src.transform.localRotation;
			g.transform.localScale = src.transform.localScale;
			foreach (Component c in src.comps) {
				if (c is Transform)
					continue;
				Component n = g.Attach(c.GetType());
				if (c is Behaviour)
					((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				map[c] = n;
			}
			foreach (Transform child in src.transform.children)
				CopyTree(child.gameObject, map).transform.SetParent(g.transform, false);
			return g;
		}

		static void CopyFields(object src, object dst, Dictionary<Object, Object> map)
		{
			for (Type t = src.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component) && t != typeof(object); t = t.BaseType) {
				bool engine = t.Assembly == typeof(Object).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)) {
					if ((f.IsPublic || engine || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && Serializable(f.FieldType))
						f.SetValue(dst, CopyValue(f.GetValue(src), map, 0));
				}
			}
		}

		static bool Serializable(Type t)
		{
			if (t.IsValueType || t == typeof(string) || typeof(Object).IsAssignableFrom(t))
				return true;
			if (t.IsArray)
				return t.GetArrayRank() == 1 && Serializable(t.GetElementType());
			if (t.IsGenericType)
				return t.GetGenericTypeDefinition() == typeof(List<>) && Serializable(t.GetGenericArguments()[0]);
			return t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !typeof(Delegate).IsAssignableFrom(t) && (t.Namespace == null || !t.Namespace.StartsWith("System"));
		}

		static object CopyValue(object v, Dictionary<Object, Object> map, int depth)
		{
			if (v == null || v is string || v.GetType().IsValueType)
				return v;
			if (v is Object) {
				Object m;
				return map.TryGetValue((Object)v, out m) ? m : v;
			}
			if (depth > 7)
				return null;
			if (v is Array) {
				Array a = (Array)v, n = Array.CreateInstance(v.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++)
					n.SetValue(CopyValue(a.GetValue(i), map, depth + 1), i);
				return n;
			}
			if (v is IList) {
				IList l = (IList)Activator.CreateInstance(v.GetType());
				foreach (object e in (IList)v)
					l.Add(CopyValue(e, map, depth + 1));
				return l;
			}
			object c = System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(v.GetType());
			for (Type t = v.GetType(); t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
					f.SetValue(c, (f.IsPublic || f.IsDefined(typeof(SerializeField), false)) && !f.IsDefined(typeof(NonSerializedAttribute), false) && Serializable(f.FieldType) ? CopyValue(f.GetValue(v), map, depth + 1) : null);
			return c;
		}
	}

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public class Component : Object
	{
		internal GameObject m_go;
		public GameObject gameObject { get { return m_go; } }
		public Transform transform { get { return m_go == null ? null : m_go.transform; } }
		public override string name { get { return m_go.name; } set { m_go.name = value; } }

		public T GetComponent<T>() { return m_go.GetComponent<T>(); }
		public Component GetComponent(Type type) { return m_go.GetComponent(type); }
		public T[] GetComponents<T>() { return m_go.GetComponents<T>(); }

		public void SendMessageUpwards(string methodName) { m_go.SendMessageUpwards(methodName); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { m_go.SendMessageUpwards(methodName, value, options); }
	}

	public class Behaviour : Component
	{
		internal bool m_enabled = true;
		/// <summary>Turning a MonoBehaviour on or off on an active object calls its OnEnable / OnDisable.</summary>
		public bool enabled {
			get { return m_enabled; }
			set {
				if (m_enabled == value)
					return;
				m_enabled = value;
				if (this is MonoBehaviour && m_go != null && m_go.activeInHierarchy)
					EngineHost.EnableChanged((MonoBehaviour)this, value);
			}
		}
		public bool isActiveAndEnabled { get { return m_enabled && m_go != null && m_go.activeInHierarchy; } }
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> comps = new List<Component>();
		internal bool m_active = true, m_keep, m_asset;
		readonly Transform m_transform;

		public GameObject(string name) : this(name, false) { }
		/// <summary>An asset (template) object is outside the scene: it gets no messages and no frames.</summary>
		internal GameObject(string name, bool asset)
		{
			m_name = name;
			m_asset = asset;
			m_transform = new Transform();
			m_transform.m_go = this;
			comps.Add(m_transform);
			if (!asset)
				EngineHost.objects.Add(this);
		}

		public GameObject gameObject { get { return this; } }
		public Transform transform { get { return m_transform; } }
		public int layer { get; set; }
		/// <summary>
		/// Any string is accepted in this stub, unlike Unity, which throws when the tag is not
		/// defined.
		/// </summary>
		public string tag { get; set; } = "Untagged";
		public bool activeSelf { get { return m_active; } }
		public bool activeInHierarchy { get { return !m_asset && !m_destroyed && ActiveChain(); } }
		bool ActiveChain()
		{
			for (Transform t = m_transform; t != null; t = t.parent)
				if (!t.m_go.m_active)
					return false;
			return true;
		}
		/// <summary>Activating wakes (Awake once, then OnEnable) the behaviours that become active in the hierarchy; deactivating calls OnDisable and stops their coroutines.</summary>
		public void SetActive(bool value)
		{
			if (m_active == value)
				return;
			bool before = activeInHierarchy;
			m_active = value;
			if (before != activeInHierarchy)
				EngineHost.Activate(this, value);
		}

		public static GameObject Find(string name)
		{
			foreach (GameObject go in EngineHost.objects.ToArray())
				if (go.m_name == name && go.activeInHierarchy)
					return go;
			return null;
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		/// <summary>Adds the components it requires first; a MonoBehaviour on an active object wakes at once.</summary>
		public Component AddComponent(Type componentType)
		{
			foreach (RequireComponent r in componentType.GetCustomAttributes(typeof(RequireComponent), true))
				if (r.m_Type0 != null && GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			Component c = Attach(componentType);
			if (c is MonoBehaviour && EngineHost.building == 0 && activeInHierarchy)
				EngineHost.Wake((MonoBehaviour)c);
			return c;
		}
		internal Component Attach(Type t)
		{
			Component c = (Component)Activator.CreateInstance(t, true);
			c.m_go = this;
			comps.Add(c);
			return c;
		}

		public Component GetComponent(Type type)
		{
			foreach (Component c in comps)
				if (!c.m_destroyed && type.IsInstanceOfType(c))
					return c;
			return null;
		}
		public T GetComponent<T>() { return (T)(object)GetComponent(typeof(T)); }
		public T[] GetComponents<T>()
		{
			List<T> list = new List<T>();
			foreach (Component c in comps)
				if (!c.m_destroyed && c is T)
					list.Add((T)(object)c);
			return list.ToArray();
		}
		/// <summary>This object or a descendant, depth first; inactive objects only when asked.</summary>
		public T GetComponentInChildren<T>(bool includeInactive = false)
		{
			T[] all = GetComponentsInChildren<T>(includeInactive);
			return all.Length > 0 ? all[0] : default(T);
		}
		public T[] GetComponentsInChildren<T>(bool includeInactive = false)
		{
			List<T> list = new List<T>();
			if (includeInactive || ActiveChain())
				Collect(this, includeInactive, list);
			return list.ToArray();
		}
		static void Collect<T>(GameObject go, bool includeInactive, List<T> list)
		{
			list.AddRange(go.GetComponents<T>());
			foreach (Transform c in go.m_transform.children.ToArray())
				if (includeInactive || c.m_go.m_active)
					Collect(c.m_go, includeInactive, list);
		}

		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			EngineHost.Message(this, methodName, true, value, false, options == SendMessageOptions.RequireReceiver);
		}
		public void SendMessageUpwards(string methodName) { EngineHost.Message(this, methodName, false, null, true, true); }
		public void SendMessageUpwards(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			EngineHost.Message(this, methodName, true, value, true, options == SendMessageOptions.RequireReceiver);
		}
	}

	/// <summary>A non-public field that Instantiate copies, as it copies public ones.</summary>
	[AttributeUsage(AttributeTargets.Field)]
	public sealed class SerializeField : Attribute {}

	/// <summary>
	/// Only one required type can be given in this stub, unlike Unity's RequireComponent, which
	/// also takes two or three types.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		public Type m_Type0;
		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}
}
