using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ReceiveAllianceLeaderPOS
	{
		public int is_leader;
		public Dictionary<string, object> leader_pos;
		public Dictionary<string, object> recommend_pos;
		public ApiPlayerConfig player_config;
	}
}
