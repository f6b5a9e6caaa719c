using System.Collections.Generic;
using GKClient;

namespace GKView
{
	/// <summary>What the obtain dialog shows: the items gained; showEffect plays their reveal.</summary>
	public class ObtainViewVO
	{
		public List<ItemVO> items;
		public bool showEffect;

		public ObtainViewVO(List<ItemVO> items, bool showEffect)
		{
			this.items = items;
			this.showEffect = showEffect;
		}
	}
}
