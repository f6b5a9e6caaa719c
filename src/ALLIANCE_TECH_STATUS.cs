/// <summary>
/// Alliance tech research states, numbered 1 to 3 in declared order.
/// </summary>
public enum ALLIANCE_TECH_STATUS
{
	normal = 1,
	research,
	researching
}
