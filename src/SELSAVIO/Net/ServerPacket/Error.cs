namespace SELSAVIO.Net.ServerPacket
{
	/// <summary>A server reply's error: its code and message (errStr is the same message).</summary>
	public class Error
	{
		public int error_no;
		public string error_msg;

		public string errStr {
			get { return error_msg; }
		}
	}
}
