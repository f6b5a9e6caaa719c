// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiMerchantStatus
	{
		public long gen_id;
		public int coc_id;
		public int status;
		public int start_time;
		public int end_time;
	}
}
