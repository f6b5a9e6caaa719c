using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiServerGift
	{
		public int id;
		public int status;
		public Dictionary<string, int> items;
	}
}
