/// <summary>
/// Message view tabs; NONE is -1, and real tabs count from zero.
/// </summary>
public enum MessageViewTab
{
	NONE = -1,
	NEWS,
	REPORTS,
	MONSTER_REPORT,
	MAILBOX,
}
