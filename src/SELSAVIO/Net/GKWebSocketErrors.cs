namespace SELSAVIO.Net
{
	/// <summary>Why a network error was raised.</summary>
	public enum GKWebSocketErrors
	{
		None,
		CLOSE,
		NetDisconnect
	}
}
