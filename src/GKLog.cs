using UnityEngine;

/// <summary>The game's log: plain, error and warning lines to the engine log.</summary>
public static class GKLog
{
	public static void Printf(string msg)
	{
		Debug.Log(msg);
	}

	public static void PrintfError(string msg)
	{
		Debug.LogError(msg);
	}

	public static void PrintfWarning(string msg)
	{
		Debug.LogWarning(msg);
	}
}
