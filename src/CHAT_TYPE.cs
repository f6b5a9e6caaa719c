/// <summary>
/// Chat channels; NONE is -1, and MAXCOUNT equals six, the number of real channels.
/// </summary>
public enum CHAT_TYPE
{
	NONE = -1,
	SYSTEM,
	KINGDOM,
	ALLIANCE,
	GROUP,
	PLAYER,
	ALLIANCE_DYNAMIC,
	MAXCOUNT
}
