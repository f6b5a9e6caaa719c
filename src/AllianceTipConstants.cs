/// <summary>
/// Alliance tip kinds numbered 1 to 6 in declared order.
/// </summary>
public enum AllianceTipConstants
{
	RALLY = 1,
	HELP,
	MEMBER,
	GIFT,
	COMMENTS,
	BUILDING
}
