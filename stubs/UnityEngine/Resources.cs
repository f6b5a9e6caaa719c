// Stand-in for Unity's asset loading: Resources.Load from the output's Resources folder, and WWW downloads over HTTP.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// Looks in &lt;base&gt;/Resources/ for a file named path plus any extension. A .prefab text file becomes a
	/// template GameObject tree (outside the scene, for Instantiate), one entry a line ('#' starts a comment):
	///   Name            a component of that type on the current object (at first the root)
	///   [a/b]           the object at path a/b below the root (made with its parents) becomes current; "[a/b] off" leaves it
	///                   inactive; "[a/b] @res" makes it a copy of another prefab's tree (a nested prefab)
	///   	field = ref   (indented) a field (or property) of the last component: ref is a path from the root ("." the root) giving that object,
	///                   its transform or its component of the field's type; for an array "a, b" those objects' or "path/*"
	///                   the children of path;
	///                   "path#Method" an event delegate on path's component that has Method, added to a list; "@res" another
	///                   resource; a number, true/false or "text" a plain value.
	/// Other files become a blank Texture2D when a texture is asked for. Missing gives null. Results are cached by path.
	/// </summary>
	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		public static T Load<T>(string path) where T : Object { return Load(path, typeof(T)) as T; }
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = path + "|" + systemTypeInstance.FullName;
			Object o;
			if (cache.TryGetValue(key, out o) && o != null)
				return o;
			string file = FileOf(path);
			if (file == null)
				return null;
			o = Build(file, Path.GetFileName(path), systemTypeInstance);
			cache[key] = o;
			return o;
		}

		/// <summary>The file for a resource path (a .prefab first), or null.</summary>
		static string FileOf(string path)
		{
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			string file = null;
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name && (file == null || f.EndsWith(".prefab")))
					file = f;
			return file;
		}

		static Object Build(string file, string name, Type type)
		{
			if (file.EndsWith(".prefab"))
				return type.IsAssignableFrom(typeof(GameObject)) ? Prefab(file, name) : null;
			string ext = Path.GetExtension(file).ToLowerInvariant();
			bool image = ext == ".png" || ext == ".jpg" || ext == ".jpeg" || ext == ".tga" || ext == ".psd";
			if (typeof(Texture2D).IsAssignableFrom(type) || type.IsAssignableFrom(typeof(Texture2D)) && image)
				return new Texture2D(2, 2) { name = name };
			return null;
		}

		static GameObject Prefab(string file, string name)
		{
			GameObject root = new GameObject(name, true), current = root;
			Component last = null;
			List<KeyValuePair<Component, string>> refs = new List<KeyValuePair<Component, string>>();
			foreach (string line in File.ReadAllLines(file)) {
				string n = line.Trim();
				if (n.Length == 0 || n.StartsWith("#"))
					continue;
				if (n.StartsWith("[")) {
					int end = n.IndexOf(']');
					string path = n.Substring(1, end - 1), rest = n.Substring(end + 1);
					int at = rest.IndexOf('@'), slash = path.LastIndexOf('/');
					if (at < 0) {
						current = Node(root, path);
					} else {
						current = Prefab(FileOf(rest.Substring(at + 1).Split(' ')[0]), path.Substring(slash + 1));
						current.transform.SetParent(slash < 0 ? root.transform : Node(root, path.Substring(0, slash)).transform, false);
					}
					current.m_active = !rest.Contains("off");
				} else if (n.Contains("=")) {
					refs.Add(new KeyValuePair<Component, string>(last, n));
				} else {
					Type t = Types.Find(n, typeof(Component));
					if (t == null)
						Debug.LogWarning("Resources: no component type '" + n + "' for " + file);
					else
						last = t == typeof(Transform) ? current.transform : current.GetComponent(t) ?? current.AddComponent(t);
				}
			}
			foreach (KeyValuePair<Component, string> r in refs) {
				string[] kv = r.Value.Split(new[] { '=' }, 2);
				string field = kv[0].Trim(), value = kv[1].Trim();
				FieldInfo f = r.Key.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				PropertyInfo p = f == null ? r.Key.GetType().GetProperty(field) : null;
				if (f == null && p == null)
					throw new MissingFieldException(file + ": " + r.Key.GetType().Name + " has no field " + field);
				if (f != null)
					f.SetValue(r.Key, Value(root, f.FieldType, value, f.GetValue(r.Key)));
				else
					p.SetValue(r.Key, Value(root, p.PropertyType, value, null));
			}
			return root;
		}

		/// <summary>The object at path below root, made (as a template object) with its parents when missing.</summary>
		static GameObject Node(GameObject root, string path)
		{
			Transform t = root.transform;
			foreach (string part in path.Split('/')) {
				Transform child = t.Find(part);
				if (child == null) {
					child = new GameObject(part, true).transform;
					child.SetParent(t, false);
				}
				t = child;
			}
			return t.gameObject;
		}

		static object Value(GameObject root, Type type, string value, object old)
		{
			if (value.StartsWith("\""))
				return value.Trim('"');
			if (value.StartsWith("@"))
				return Of(Load(value.Substring(1), typeof(GameObject)) as GameObject, type);
			if (type.IsValueType)
				return Convert.ChangeType(value, type, System.Globalization.CultureInfo.InvariantCulture);
			if (type.IsArray) {
				List<GameObject> items = new List<GameObject>();
				if (value.EndsWith("/*"))
					foreach (Transform c in At(root, value.Substring(0, value.Length - 2)).transform)
						items.Add(c.gameObject);
				else
					foreach (string path in value.Split(','))
						items.Add(At(root, path.Trim()));
				Array a = Array.CreateInstance(type.GetElementType(), items.Count);
				for (int i = 0; i < a.Length; i++)
					a.SetValue(Of(items[i], type.GetElementType()), i);
				return a;
			}
			int hash = value.IndexOf('#');
			if (hash < 0)
				return Of(At(root, value), type);
			// An event delegate (target, method) added to the list the field holds.
			string method = value.Substring(hash + 1);
			Component target = Array.Find(At(root, value.Substring(0, hash)).GetComponents<MonoBehaviour>(), c => c.GetType().GetMethod(method) != null);
			((System.Collections.IList)old).Add(Activator.CreateInstance(type.GetGenericArguments()[0], target, method));
			return old;
		}

		static GameObject At(GameObject root, string path)
		{
			return path == "." ? root : root.transform.Find(path).gameObject;
		}

		static object Of(GameObject go, Type type)
		{
			if (type == typeof(GameObject))
				return go;
			return go.GetComponent(type);
		}
	}

	/// <summary>Finds types by simple or full name in the loaded assemblies, then in the dlls beside the program.</summary>
	internal static class Types
	{
		static readonly Dictionary<string, Type> found = new Dictionary<string, Type>();

		internal static Type Find(string name, Type baseType)
		{
			string key = baseType.FullName + ":" + name;
			Type t;
			lock (found) {
				if (found.TryGetValue(key, out t))
					return t;
				t = Search(name, baseType);
				if (t == null) {
					foreach (string dll in Directory.GetFiles(AppContext.BaseDirectory, "*.dll")) {
						try {
							AssemblyName an = AssemblyName.GetAssemblyName(dll);
							if (!Array.Exists(AppDomain.CurrentDomain.GetAssemblies(), a => a.GetName().Name == an.Name))
								Assembly.LoadFrom(dll);
						} catch (Exception) { }
					}
					t = Search(name, baseType);
				}
				if (t != null)
					found[key] = t;
				return t;
			}
		}

		static Type Search(string name, Type baseType)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies()) {
				Type[] types;
				try {
					types = a.GetTypes();
				} catch (ReflectionTypeLoadException e) {
					types = e.Types;
				}
				foreach (Type t in types)
					if (t != null && (t.FullName == name || t.Name == name && name.IndexOf('.') < 0) && baseType.IsAssignableFrom(t))
						return t;
			}
			return null;
		}
	}

	/// <summary>A GET download on a background thread; the coroutine polls isDone (or yields the WWW).</summary>
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly CancellationTokenSource cancel = new CancellationTokenSource();
		readonly Dictionary<string, string> headers = new Dictionary<string, string>();
		volatile bool done;
		string err;
		byte[] data;

		public WWW(string url)
		{
			Task.Run(async delegate {
				try {
					if (url.StartsWith("file://")) {
						data = File.ReadAllBytes(new Uri(url).LocalPath);
					} else {
						using (HttpResponseMessage r = await client.GetAsync(url, cancel.Token)) {
							headers["STATUS"] = "HTTP/" + r.Version + " " + (int)r.StatusCode + " " + r.ReasonPhrase;
							foreach (KeyValuePair<string, IEnumerable<string>> h in r.Headers)
								headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
							foreach (KeyValuePair<string, IEnumerable<string>> h in r.Content.Headers)
								headers[h.Key.ToUpperInvariant()] = string.Join(", ", h.Value);
							data = await r.Content.ReadAsByteArrayAsync();
							if (!r.IsSuccessStatusCode)
								err = (int)r.StatusCode + " " + r.ReasonPhrase;
						}
					}
				} catch (OperationCanceledException) {
					err = "Aborted";
				} catch (Exception e) {
					err = e.InnerException != null ? e.InnerException.Message : e.Message;
				}
				done = true;
			});
		}

		public bool isDone { get { return done; } }
		/// <summary>Null until done, and when the download succeeded.</summary>
		public string error { get { return done ? err : null; } }
		public byte[] bytes { get { return done && data != null ? data : new byte[0]; } }
		public string text { get { return new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF'); } }
		/// <summary>A new texture from the downloaded image data.</summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		/// <summary>Downloaded data is never a loadable bundle here, so this is null.</summary>
		public AssetBundle assetBundle { get { return null; } }
		public Dictionary<string, string> responseHeaders { get { return done ? headers : new Dictionary<string, string>(); } }
		public void Dispose()
		{
			if (!done)
				cancel.Cancel();
		}
	}
}
