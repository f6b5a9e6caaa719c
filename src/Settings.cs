using System;

/// <summary>Run-time state shared by the game.</summary>
public static class Settings
{
	/// <summary>True once start-up has finished; cleared on restart.</summary>
	public static bool InitDone;

	private static int serverOffset;

	/// <summary>The server's clock in Unix seconds: set from a server reply, then it runs on with the local clock.</summary>
	public static int ServerTime {
		get { return LocalTime + serverOffset; }
		set { serverOffset = value - LocalTime; }
	}

	private static int LocalTime {
		get { return (int)DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
	}
}
