/// <summary>
/// Black list channels: zero means none, then message and alliance.
/// </summary>
public enum BLACK_LIST_CHANNEL
{
	NONE,
	MESSAGE,
	ALLIANCE
}
