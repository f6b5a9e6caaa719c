using System.IO;
using UnityEngine;

/// <summary>
/// Files the game writes for itself (downloaded tables, the version list), kept in a cache folder
/// under Application.persistentDataPath. Paths are relative to that folder.
/// </summary>
public static class FileSystem
{
	public static string sub_root_gds = "gds";

	private static string CacheRoot {
		get { return Path.Combine(Application.persistentDataPath, "cache"); }
	}

	private static string CachePath(string path)
	{
		return Path.Combine(CacheRoot, path);
	}

	public static void CreateCacheDir(string dir)
	{
		Directory.CreateDirectory(CachePath(dir));
	}

	public static bool Exists(string path)
	{
		return File.Exists(CachePath(path));
	}

	public static string ReadAllText(string path)
	{
		return File.ReadAllText(CachePath(path));
	}

	public static void WriteToCacheFile(string path, string content)
	{
		string full = CachePath(path);
		Directory.CreateDirectory(Path.GetDirectoryName(full));
		File.WriteAllText(full, content);
	}
}
