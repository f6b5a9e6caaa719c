using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiIap
	{
		public int iap_id;
		public int limit_left;
		public int end_time;
		public List<int[]> gifts;
	}
}
