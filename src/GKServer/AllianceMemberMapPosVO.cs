// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class AllianceMemberMapPosVO
	{
		public long pid;
		public string name;
		public int x;
		public int y;
	}
}
