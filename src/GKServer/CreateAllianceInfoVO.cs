// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class CreateAllianceInfoVO
	{
		public ApiAlliance alliance;
		public ApiPlayerConfig player_config;
	}
}
