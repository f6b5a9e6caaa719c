using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ApiAllianceCommentVo
	{
		public long allianceid;
		public int page;
		public List<AllianceCommentVO> comment_list;
	}
}
