using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiCityInfo	// yields: hourly, by resource id
	{
		public Dictionary<string, long> yields;
		public int burn_end_time;
	}
}
