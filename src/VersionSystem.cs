using System;
using System.Collections.Generic;
using System.Text;

/// <summary>One game data table: its version, where its file lies and whether it must be downloaded.</summary>
public class GDSAttr
{
	public string Name;
	public int Version;
	/// <summary>File path relative to the shipped Resources folder, or to the cache when isLocal.</summary>
	public string Path;
	public string URL;
	/// <summary>1 when the cache holds the current file (downloaded earlier).</summary>
	public int isLocal;
	/// <summary>1 when the server has a newer version to download from URL.</summary>
	public int isDownload;
}

/// <summary>
/// The version list of the game data tables: the one the game ships (Resources/gds/gds_version.csv,
/// columns Name,Version) over which the cached list of earlier downloads is laid, compared with the
/// server's list (same format, at &lt;server&gt;/gds/gds_version.csv).
/// </summary>
public class VersionSystem
{
	public const string VERSION_FILE = "gds_version.csv";
	private static VersionSystem instance;

	public int gds_download_count;
	private readonly Dictionary<string, GDSAttr> attrs = new Dictionary<string, GDSAttr>();
	private readonly Dictionary<string, int> serverVersions = new Dictionary<string, int>();

	public static VersionSystem Instance {
		get {
			if (instance == null) {
				instance = new VersionSystem();
			}
			return instance;
		}
	}

	/// <summary>Table name → attributes, in the shipped list's order (the load order).</summary>
	public Dictionary<string, GDSAttr> GetGDSAttr {
		get {
			if (attrs.Count == 0) {
				LoadLocal();
			}
			return attrs;
		}
	}

	private static string VersionPath {
		get { return FileSystem.sub_root_gds + "/" + VERSION_FILE; }
	}

	private void LoadLocal()
	{
		CSVMap csv = new CSVMap();
		csv.defineColumns(typeof(GDSAttr));
		foreach (GDSAttr a in csv.loadCsvFromFile<GDSAttr>(VersionPath)) {
			a.Path = FileSystem.sub_root_gds + "/" + a.Name + ".csv";
			attrs.Add(a.Name, a);
		}
		if (!FileSystem.Exists(VersionPath)) {
			return;
		}
		// A cached table counts only while it is newer than the shipped one and its file is there.
		foreach (GDSAttr c in csv.loadCsvFromString<GDSAttr>(FileSystem.ReadAllText(VersionPath))) {
			GDSAttr a;
			if (c.isLocal != 0 && attrs.TryGetValue(c.Name, out a) && c.Version > a.Version && FileSystem.Exists(a.Path)) {
				a.Version = c.Version;
				a.isLocal = 1;
			}
		}
	}

	/// <summary>
	/// Fetches the server's version list from http://&lt;line server host&gt;/gds/gds_version.csv and
	/// marks the newer tables, then calls back. A failed fetch keeps the local tables.
	/// </summary>
	public void CheckServerVersion(Action callback)
	{
		string baseUrl = HttpBase(NetAPI.Address[NetAPI.LINE_SERVER]);
		CoroutineSystem.Instance.SyncDownload(baseUrl + VersionPath, delegate(DownLoadResponse resp) {
			if (resp.result != 0 && resp.data is string) {
				MarkDownloads((string)resp.data, baseUrl);
			} else {
				GKLog.PrintfError("gds version list not fetched from " + baseUrl);
			}
			if (callback != null) {
				callback();
			}
		}, new DownLoadRequest() { Type = DownLoadType.TXT, tag = VERSION_FILE, headers = new Dictionary<string, string>() }, false);
	}

	/// <summary>Marks for download each table whose version in the server list is newer than ours.</summary>
	private void MarkDownloads(string serverList, string baseUrl)
	{
		CSVMap csv = new CSVMap();
		csv.defineColumns(typeof(GDSAttr));
		foreach (GDSAttr s in csv.loadCsvFromString<GDSAttr>(serverList)) {
			GDSAttr a;
			if (s.Name == null || !GetGDSAttr.TryGetValue(s.Name, out a) || s.Version <= a.Version) {
				continue;
			}
			if (a.isDownload == 0) {
				gds_download_count++;
			}
			a.isDownload = 1;
			a.URL = baseUrl + a.Path;
			serverVersions[s.Name] = s.Version;
		}
	}

	private static string HttpBase(string url)
	{
		if (url.StartsWith("ws://")) {
			url = "http://" + url.Substring(5);
		} else if (url.StartsWith("wss://")) {
			url = "https://" + url.Substring(6);
		}
		Uri uri = new Uri(url);
		return uri.Scheme + "://" + uri.Authority + "/";
	}

	/// <summary>After a download: the cached file is now the table at the server's version.</summary>
	public void ReplaceAttr(string key)
	{
		GDSAttr a = attrs[key];
		int v;
		if (serverVersions.TryGetValue(key, out v)) {
			a.Version = v;
		}
		a.isLocal = 1;
		a.isDownload = 0;
	}

	/// <summary>Writes the list (Name,Version,isLocal) to the cache, so the next start reads downloaded tables from there.</summary>
	public void SaveVersionFile()
	{
		StringBuilder sb = new StringBuilder("Name,Version,isLocal\n");
		foreach (GDSAttr a in attrs.Values) {
			sb.Append(a.Name).Append(',').Append(a.Version).Append(',').Append(a.isLocal).Append('\n');
		}
		FileSystem.WriteToCacheFile(VersionPath, sb.ToString());
	}

	/// <summary>Forgets the list, so a restart reads it again.</summary>
	public void Clear()
	{
		attrs.Clear();
		serverVersions.Clear();
		gds_download_count = 0;
	}
}
