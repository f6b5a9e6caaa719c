/*
 * Pairs a castle achievement's aid with its integer status.
 */
namespace GKClient
{
	public class CastleAchievementVO
	{
		public int aid;
		public int status;
	}
}
