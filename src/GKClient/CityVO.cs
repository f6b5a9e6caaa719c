using System.Collections.Generic;
using GKServer;

namespace GKClient
{
	public class CityVO
	{
		public List<Worker> workers = new List<Worker>();
		/// <summary>Amounts held and hourly yields, by resource.</summary>
		public Dictionary<ResourceConstants, long> resources = new Dictionary<ResourceConstants, long>();
		public Dictionary<ResourceConstants, long> yields = new Dictionary<ResourceConstants, long>();
		/// <summary>Server time when the city stops burning; 0 when it is not burning.</summary>
		public int burnEndTime;
		public List<AllianceCommentVO> allianceComments = new List<AllianceCommentVO>();
	}
}
