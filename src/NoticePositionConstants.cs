/// <summary>
/// Notice positions with gaps: refresh 10, toaster, broadcast and alert 21 to 23, alliance tip 30.
/// </summary>
public enum NoticePositionConstants
{
	REFRESH = 10,
	TOASTER = 21,
	BORADCAST,
	ALERT,
	ALLIANCE_TIP = 30
}
