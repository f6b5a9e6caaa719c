/// <summary>
/// Equipment main kinds numbered from zero in declared order.
/// </summary>
public enum EquipMainTypeConstants
{
	NORMAL,
	ACTIVITY,
	SUIT,
	PLAYER
}
