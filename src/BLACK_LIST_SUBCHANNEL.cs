/// <summary>
/// Black list subchannels: zero means none, then alliance player or all.
/// </summary>
public enum BLACK_LIST_SUBCHANNEL
{
	NONE,
	ALLIANCE_PLAYER,
	ALLIANCE_ALL
}
