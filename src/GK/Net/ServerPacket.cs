namespace GK.Net
{
	/// <summary>The NetProxy side of a server error (GKNet's error callbacks take this type).</summary>
	public static class ServerPacket
	{
		public class Error : SELSAVIO.Net.ServerPacket.Error { }
	}
}
