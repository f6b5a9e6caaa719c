using System.Collections.Generic;

namespace GKClient
{
	/// <summary>One purchase pack offered to the player.</summary>
	public class IapVO
	{
		public int Id;
		public string Name;
		public int Gold;
		/// <summary>Purchases left before the pack's limit.</summary>
		public int LimitLeft;
		/// <summary>Gift rows: {type, id, count}.</summary>
		public List<int[]> gifts = new List<int[]>();
		/// <summary>True once the pack is bought and only the received panel shows.</summary>
		public bool isShowComplete;
		public IapGDS IapGDS;
	}
}
