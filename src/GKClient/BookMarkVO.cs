namespace GKClient
{
	/// <summary>Sent to and read from the server as it is, so the fields keep the wire names.</summary>
	public class BookMarkVO
	{
		public long id;
		public int kingdomId;
		public string name;
		public BookMarkType type;
		public int x;
		public int y;
	}
}
