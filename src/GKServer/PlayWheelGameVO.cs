using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class PlayWheelGameVO
	{
		public int slot;
		public Dictionary<string, int> item;
		public ApiPlayerResource player_resource;
	}
}
