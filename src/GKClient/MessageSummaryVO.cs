/*
 * Declares a message summary type that holds no data of its own.
 */
namespace GKClient
{
	public class MessageSummaryVO
	{
	}
}
