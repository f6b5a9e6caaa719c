/*
 * Pairs an item id with a count, both set by the constructor.
 */
namespace GKClient
{
	public class ItemVO
	{
		public int id;
		public int count;

		public ItemVO(int id, int count)
		{
			this.id = id;
			this.count = count;
		}
	}
}
