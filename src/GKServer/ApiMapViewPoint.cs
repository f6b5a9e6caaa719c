// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiMapViewPoint
	{
		public int x;
		public int y;
		public int type;
		public int end_time;
	}
}
