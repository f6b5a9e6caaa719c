using UnityEngine;

/// <summary>The game's saved preferences.</summary>
public static class GKPrefs
{
	public const string NEW_GAME_FLAG = "GKGame_NewGameFlag";

	/// <summary>1 while this device asks for a new game (the default), else the saved value.</summary>
	public static int GetNewGameFlag()
	{
		return PlayerPrefs.GetInt(NEW_GAME_FLAG, 1);
	}
}
