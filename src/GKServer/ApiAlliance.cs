// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiAlliance
	{
		public long id;
		public string name;
		public string tag;
		public string lang;
		public string icon;
		public long leader_id;
		public int member_count;
	}
}
