using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiPlayerConfig
	{
		public long user_id;
		public string name;
		public int avatar;
		public int level;
		public int exp;
		public int power;
		public int vip;
		public int fte;
		public int silence_end_time;
		public List<int> states;
	}
}
