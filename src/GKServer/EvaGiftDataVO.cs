// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class EvaGiftDataVO
	{
		public ApiServerGift server_gift;
	}
}
