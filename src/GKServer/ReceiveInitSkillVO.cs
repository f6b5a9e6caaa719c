using System.Collections.Generic;

// Server reply types: LitJson maps a reply's data onto them by field name (List<object> rows come as JsonData, see GKNet).
namespace GKServer
{
	public class ReceiveInitSkillVO
	{
		public Dictionary<string, int> skills;
	}
}
