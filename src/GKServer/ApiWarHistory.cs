// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiWarHistory
	{
		public long his_id;
		public int time;
		public string attacker;
		public string defender;
		public int result;
	}
}
