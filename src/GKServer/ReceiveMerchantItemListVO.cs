using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ReceiveMerchantItemListVO
	{
		public ApiMerchantStatus merchant_status_in_city;
		public List<ApiMerchantSaledItem> merchant_saled_list;
	}
}
