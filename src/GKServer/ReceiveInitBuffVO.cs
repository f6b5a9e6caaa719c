using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ReceiveInitBuffVO	// rows {buff_id, type, end_time}
	{
		public List<object> buff_list;
	}
}
