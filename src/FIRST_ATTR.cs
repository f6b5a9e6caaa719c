/// <summary>
/// Only two values: JOIN_ALLIANCE is 1 and OPEN_ALLIANCE is 3.
/// </summary>
public enum FIRST_ATTR
{
	JOIN_ALLIANCE = 1,
	OPEN_ALLIANCE = 3
}
