// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class WheelGameInfoVO
	{
		public int free_count;
		public int cost;
		public int jackpot;
		public int jackpot_2nd_active;
	}
}
