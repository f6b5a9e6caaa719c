/// <summary>
/// Activity kinds numbered from 1; OBSOLETE_PRE sits apart at 1000.
/// </summary>
public enum ACTIVITY_TYPE
{
	SOLO = 1,
	ALLIANCE,
	KINGDOM,
	PRE,
	OBSOLETE_PRE = 1000
}
