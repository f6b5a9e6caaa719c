/// <summary>
/// Global quest kinds numbered 1 to 3: alliance, personal, VIP.
/// </summary>
public enum GLOBALTaskType
{
	ALLIANCE_QUEST = 1,
	PERSONAL_QUEST,
	VIP_QUEST
}
