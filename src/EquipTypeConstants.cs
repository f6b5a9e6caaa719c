/// <summary>
/// Equipment type codes numbered 1 to 6 in declared order.
/// </summary>
public enum EquipTypeConstants
{
	WEAPONS = 1,
	HELMETS,
	ARMORS,
	ARMOR_SET,
	FOOT_ARMOR,
	ACCESSORIES
}
