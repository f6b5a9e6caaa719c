using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiCaveMonsterVO
	{
		public int mon_type_id;
		public int mon_hp;
		public int attack_mode;
		public int swords;
		public int free_left_seconds;
		public int can_claim;
		public List<Dictionary<string, int>> rewards;
	}
}
