// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class AllianceCommentVO
	{
		public int number;
		public long pid;
		public string name;
		public string content;
		public int like;
		public int dislike;
		public int time;
	}
}
