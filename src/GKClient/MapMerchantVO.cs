namespace GKClient
{
	public class MapMerchantVO
	{
		public long id;
		/// <summary>Negative for the merchant in the player's own city.</summary>
		public long obj_id = -1;
		public int coc_id;
		public MapMerchantStatus status;
		public int startTime;
		public int endTime;
	}
}
