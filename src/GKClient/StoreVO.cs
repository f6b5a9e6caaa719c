/*
 * Seed copies a store row's ID and HOT_NUM from its StoreGDS record.
 */
namespace GKClient
{
	public class StoreVO
	{
		public int id;
		public int hotNum;

		public void Seed(StoreGDS gds)
		{
			id = gds.ID;
			hotNum = gds.HOT_NUM;
		}
	}
}
