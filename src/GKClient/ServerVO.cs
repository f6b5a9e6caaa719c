/*
 * Holds a kingdom's numeric kid and its display name.
 */
namespace GKClient
{
	public class ServerVO
	{
		public int kid;
		public string kingdomName;
	}
}
