/// <summary>
/// Text input fields from zero: kingdom chat, alliance chat, message.
/// </summary>
public enum IOSInputType
{
	KINGDOM_CHAT_INPUT,
	ALLIANCE_CHAT_INPUT,
	MESSAGE_INPUT
}
