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
	/// Looks in &lt;base&gt;/Resources/ for a file named path plus any extension. A .prefab text file lists one
	/// component type name per line and becomes a template GameObject (outside the scene, for Instantiate);
	/// other files become a blank Texture2D when a texture is asked for. Missing gives null. Results are cached by path.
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
			string dir = Path.Combine(AppContext.BaseDirectory, "Resources", Path.GetDirectoryName(path) ?? "");
			string name = Path.GetFileName(path);
			if (!Directory.Exists(dir))
				return null;
			string file = null;
			foreach (string f in Directory.GetFiles(dir))
				if (Path.GetFileNameWithoutExtension(f) == name && (file == null || f.EndsWith(".prefab")))
					file = f;
			if (file == null)
				return null;
			o = Build(file, name, systemTypeInstance);
			cache[key] = o;
			return o;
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
			GameObject go = new GameObject(name, true);
			foreach (string line in File.ReadAllLines(file)) {
				string n = line.Trim();
				if (n.Length == 0)
					continue;
				Type t = Types.Find(n, typeof(Component));
				if (t == null)
					Debug.LogWarning("Resources: no component type '" + n + "' for " + file);
				else if (t != typeof(Transform))
					go.AddComponent(t);
			}
			return go;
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
