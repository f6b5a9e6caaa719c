/*
 * Declares a player avatar type that holds no data of its own.
 */
namespace GKClient
{
	public class PlayerAvatarVO
	{
	}
}
