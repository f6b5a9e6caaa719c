// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class GameLoginVO
	{
		public ApiPlayerConfig player_config;
		public ApiPlayerResource player_resource;
		public ApiCityInfo city_info;
		public int server_time;
	}
}
