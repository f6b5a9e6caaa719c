// Stand-in for the Unity player loop: the host drives frames, scenes and native messages (EngineHost, SceneManager);
// the main thread's SynchronizationContext runs its posts in the frames.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class Timer
		{
			internal readonly MonoBehaviour owner;
			internal readonly string method;
			internal double due;
			internal readonly float repeat;
			internal Timer(MonoBehaviour owner, string method, double due, float repeat) { this.owner = owner; this.method = method; this.due = due; this.repeat = repeat; }
		}

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Timer> invokes = new List<Timer>();
		internal static readonly List<Coroutine> routines = new List<Coroutine>();
		internal static int building;
		static readonly List<KeyValuePair<Object, double>> doomed = new List<KeyValuePair<Object, double>>();
		static readonly ConcurrentQueue<Action> posted = new ConcurrentQueue<Action>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, MethodInfo[]> methods = new Dictionary<string, MethodInfo[]>();
		static readonly MainThread mainThread = new MainThread();

		/// <summary>The main thread's SynchronizationContext, as the engine sets it: a post runs at the start of the next frame.</summary>
		class MainThread : SynchronizationContext
		{
			public override void Post(SendOrPostCallback d, object state) { EngineHost.Post(delegate { d(state); }); }
			public override SynchronizationContext CreateCopy() { return this; }
		}

		/// <summary>Makes the engine's context the calling thread's, the host's main thread (Frame and Reset do).</summary>
		static void OnMainThread()
		{
			if (SynchronizationContext.Current != mainThread)
				SynchronizationContext.SetSynchronizationContext(mainThread);
		}

		/// <summary>SceneManager.LoadScene(name) runs build, which makes the scene's objects.</summary>
		public static void RegisterScene(string name, Action build) { scenes[name] = build; }

		/// <summary>Thread-safe: runs action on the main thread at the start of the next frame.</summary>
		public static void Post(Action action) { posted.Enqueue(action); }

		/// <summary>Like native UnitySendMessage: at the next frame, calls method(arg) on the active object of that name.</summary>
		public static void SendMessage(string objectName, string method, string arg)
		{
			Post(delegate {
				GameObject go = GameObject.Find(objectName);
				if (go == null)
					Debug.LogError("SendMessage: object " + objectName + " not found!");
				else
					go.SendMessage(method, arg);
			});
		}

		public static void SetTouches(params Touch[] touches) { Input.m_touches = touches ?? new Touch[0]; }
		public static void SetMouse(Vector3 position) { Input.m_mouse = position; }

		/// <summary>One frame: posted actions (EngineHost.Post and the main thread's SynchronizationContext), Start, Update, Invoke timers, coroutines, LateUpdate, OnGUI, then deferred Destroy.</summary>
		public static void Frame(float deltaTime = 1f / 30f)
		{
			OnMainThread();
			Time.Advance(deltaTime);
			for (int n = posted.Count; n > 0; n--) {
				Action a;
				if (!posted.TryDequeue(out a))
					break;
				try {
					a();
				} catch (Exception e) {
					Debug.LogException(e);
				}
			}
			MonoBehaviour[] all = Behaviours();
			foreach (MonoBehaviour b in all)
				if (!b.m_started && b.m_awoken && b.isActiveAndEnabled && !b.m_destroyed) {
					b.m_started = true;
					Call(b, "Start");
				}
			Each(all, "Update");
			foreach (Timer t in invokes.ToArray()) {
				if (t.due > Time.now + 1e-6 || !invokes.Contains(t))
					continue;
				if (t.repeat > 0)
					t.due += t.repeat;
				else
					invokes.Remove(t);
				if (!Call(t.owner, t.method))
					Debug.LogError("Trying to Invoke method: " + t.owner.GetType().Name + "." + t.method + " couldn't be called.");
			}
			foreach (Coroutine c in routines.ToArray())
				if (!c.done && c.lastFrame != Time.frameCount && c.Ready)
					c.Step();
			Each(all, "LateUpdate");
			Each(all, "OnGUI");
			foreach (KeyValuePair<Object, double> d in doomed.ToArray())
				if (d.Value <= Time.now + 1e-6) {
					doomed.Remove(d);
					DestroyNow(d.Key);
				}
		}

		/// <summary>Runs frames until done() (checked before each frame) or maxSeconds of game time pass; sleeps 1 ms a frame so I/O threads can post.</summary>
		public static bool RunUntil(Func<bool> done, float maxSeconds, float deltaTime = 1f / 30f)
		{
			double end = Time.now + maxSeconds;
			while (!done()) {
				if (Time.now >= end - 1e-6)
					return false;
				Frame(deltaTime);
				Thread.Sleep(1);
			}
			return true;
		}

		/// <summary>Destroys every object (OnDisable/OnDestroy run), clears posted actions, timers, coroutines and input, restores Application's platform and reachability, sets time to 0 and empties PlayerPrefs.</summary>
		public static void Reset()
		{
			OnMainThread();
			foreach (GameObject go in objects.ToArray())
				if (go.transform.parent == null)
					DestroyNow(go);
			objects.Clear();
			invokes.Clear();
			routines.Clear();
			doomed.Clear();
			Action a;
			while (posted.TryDequeue(out a)) { }
			Resources.cache.Clear();
			Input.m_touches = new Touch[0];
			Application.platform = RuntimePlatform.Android;
			Application.internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
			Time.Clear();
			PlayerPrefs.Clear();
		}

		internal static void LoadScene(string name, LoadSceneMode mode)
		{
			Action build;
			if (!scenes.TryGetValue(name, out build))
				throw new ArgumentException("Scene '" + name + "' couldn't be loaded because it has not been registered with EngineHost.RegisterScene.");
			// As in Unity the load happens at the next frame.
			Post(delegate {
				if (mode == LoadSceneMode.Single)
					foreach (GameObject go in objects.ToArray())
						if (go.transform.parent == null && !go.m_keep)
							DestroyNow(go);
				build();
			});
		}

		static MonoBehaviour[] Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.comps)
					if (c is MonoBehaviour)
						list.Add((MonoBehaviour)c);
			return list.ToArray();
		}

		static void Each(MonoBehaviour[] all, string message)
		{
			foreach (MonoBehaviour b in all)
				if (b.m_started && !b.m_destroyed && b.isActiveAndEnabled)
					Call(b, message);
		}

		/// <summary>The methods of that name on the type, most-derived first, public or private (engine base classes excluded).</summary>
		static MethodInfo[] Find(Type type, string name)
		{
			string key = type.AssemblyQualifiedName + ":" + name;
			MethodInfo[] found;
			if (!methods.TryGetValue(key, out found)) {
				List<MethodInfo> list = new List<MethodInfo>();
				for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					foreach (MethodInfo m in t.GetMethods(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
						if (m.Name == name && !m.IsGenericMethodDefinition && !list.Exists(x => x.GetBaseDefinition() == m.GetBaseDefinition()))
							list.Add(m);
				methods[key] = found = list.ToArray();
			}
			return found;
		}

		/// <summary>Calls a parameterless message by name; false when the type has none.</summary>
		internal static bool Call(MonoBehaviour b, string name)
		{
			foreach (MethodInfo m in Find(b.GetType(), name))
				if (m.GetParameters().Length == 0) {
					object r = Run(b, m, null);
					if (r is IEnumerator && b.isActiveAndEnabled)
						b.StartCoroutine((IEnumerator)r);
					return true;
				}
			return false;
		}

		static object Run(MonoBehaviour b, MethodInfo m, object[] args)
		{
			try {
				return m.Invoke(b, args);
			} catch (TargetInvocationException e) {
				Debug.LogException(e.InnerException ?? e);
			} catch (Exception e) {
				Debug.LogException(e);
			}
			return null;
		}

		/// <summary>SendMessage(Upwards): calls the named method on every MonoBehaviour of the object (and its ancestors).</summary>
		internal static void Message(GameObject go, string name, bool hasArg, object arg, bool upwards, bool require)
		{
			bool received = false;
			for (Transform t = go.transform; t != null; t = upwards ? t.parent : null) {
				if (!t.gameObject.activeInHierarchy)
					continue;
				foreach (Component c in t.gameObject.comps.ToArray()) {
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null)
						continue;
					MethodInfo pick = null;
					foreach (MethodInfo m in Find(b.GetType(), name)) {
						ParameterInfo[] ps = m.GetParameters();
						if (ps.Length == 1 && hasArg && (arg == null ? !ps[0].ParameterType.IsValueType : ps[0].ParameterType.IsInstanceOfType(arg))) {
							pick = m;
							break;
						}
						if (ps.Length == 0)
							pick = m;
					}
					if (pick == null)
						continue;
					received = true;
					Run(b, pick, pick.GetParameters().Length == 1 ? new object[] { arg } : null);
				}
			}
			if (!received && require)
				Debug.LogError("SendMessage " + name + " has no receiver!");
		}

		/// <summary>Awake once, then OnEnable if enabled.</summary>
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_awoken) {
				b.m_awoken = true;
				Call(b, "Awake");
			}
			if (b.m_enabled && !b.m_onEnabled && !b.m_destroyed && b.gameObject.activeInHierarchy) {
				b.m_onEnabled = true;
				Call(b, "OnEnable");
			}
		}

		static void Disable(MonoBehaviour b)
		{
			if (b.m_onEnabled) {
				b.m_onEnabled = false;
				Call(b, "OnDisable");
			}
		}

		internal static void EnableChanged(MonoBehaviour b, bool on)
		{
			if (on)
				Wake(b);
			else
				Disable(b);
		}

		/// <summary>The object (and its descendants that are active themselves) became active, or inactive, in the hierarchy.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			foreach (Component c in go.comps.ToArray()) {
				MonoBehaviour b = c as MonoBehaviour;
				if (b == null || b.m_destroyed)
					continue;
				if (on)
					Wake(b);
				else {
					Disable(b);
					b.StopAllCoroutines();
				}
			}
			foreach (Transform t in go.transform.children.ToArray())
				if (t.gameObject.m_active)
					Activate(t.gameObject, on);
		}

		internal static void DestroyLater(Object obj, float t)
		{
			if (!obj.m_destroyed)
				doomed.Add(new KeyValuePair<Object, double>(obj, Time.now + t));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null) {
				if (go.activeInHierarchy)
					Activate(go, false);
				go.transform.Detach();
				Kill(go);
				return;
			}
			MonoBehaviour b = obj as MonoBehaviour;
			if (obj is Transform) {
				Debug.LogError("Destroying the Transform component is not permitted. Destroy its GameObject instead.");
				return;
			}
			if (b != null)
				Remove(b);
			if (obj is Component)
				((Component)obj).gameObject.comps.Remove((Component)obj);
			obj.m_destroyed = true;
		}

		static void Kill(GameObject go)
		{
			foreach (Component c in go.comps.ToArray())
				if (c is MonoBehaviour)
					Remove((MonoBehaviour)c);
			go.m_destroyed = true;
			foreach (Component c in go.comps)
				c.m_destroyed = true;
			objects.Remove(go);
			foreach (Transform t in go.transform.children.ToArray())
				Kill(t.gameObject);
		}

		static void Remove(MonoBehaviour b)
		{
			Disable(b);
			b.StopAllCoroutines();
			b.CancelInvoke();
			if (b.m_awoken && !b.m_destroyed)
				Call(b, "OnDestroy");
			b.m_destroyed = true;
			b.CancelInvoke();
		}
	}
}

namespace UnityEngine.SceneManagement
{
	public enum LoadSceneMode { Single, Additive }

	public static class SceneManager
	{
		/// <summary>At the next frame: Single first destroys the root objects not kept by DontDestroyOnLoad; then the host's builder for the scene runs.</summary>
		public static void LoadScene(string sceneName) { EngineHost.LoadScene(sceneName, LoadSceneMode.Single); }
		public static void LoadScene(string sceneName, LoadSceneMode mode) { EngineHost.LoadScene(sceneName, mode); }
	}
}
