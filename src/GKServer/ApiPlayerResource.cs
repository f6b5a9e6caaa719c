// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiPlayerResource
	{
		public long food;
		public long wood;
		public long stone;
		public long ore;
		public long silver;
		public long gold;
	}
}
