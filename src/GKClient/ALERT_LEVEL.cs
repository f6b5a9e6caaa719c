/*
 * Two alert severities; as enum values, NOTICE is 0 and ERROR is 1.
 */
namespace GKClient
{
	public enum ALERT_LEVEL
	{
		NOTICE,
		ERROR
	}
}
