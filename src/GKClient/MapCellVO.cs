/*
 * A map cell's 64-bit object id and its merchant, which is null until assigned.
 */
namespace GKClient
{
	public class MapCellVO
	{
		public long obj_id;
		public MapMerchantVO merchant;
	}
}
