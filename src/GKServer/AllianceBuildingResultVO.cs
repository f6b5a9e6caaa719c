// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class AllianceBuildingResultVO
	{
		public long building_objid;
		public int building_typeid;
		public int x;
		public int y;
		public int building_value;
		public int status;
	}
}
