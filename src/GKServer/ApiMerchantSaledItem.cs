// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiMerchantSaledItem
	{
		public int id;
		public int item_id;
		public int count;
		public int price;
		public int coin_type;
		public int saled;
	}
}
