/// <summary>
/// Kinds of alliance help request, numbered from zero in declared order.
/// </summary>
public enum AllianceHelpTypeConstants
{
	BUILDING,
	RESEARCH,
	HOSPITAL,
	CASTLE_FIRE
}
