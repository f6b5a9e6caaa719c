// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class LineServerVO
	{
		public string game_server;
		public string token;
		public long user_id;
		public int kid;
	}
}
