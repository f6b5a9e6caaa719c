/// <summary>
/// Alliance quest tiers numbered 1 to 7, from base to epic.
/// </summary>
public enum AllianceTaskType
{
	BASE_QUEST = 1,
	NORMAL_QUEST,
	UNUSUAL_QUEST,
	RARE_QUEST,
	EXPERTS_QUEST,
	MASTER_QUEST,
	EPIC_QUEST
}
