/// <summary>
/// Equipment class codes, one per hundred from 7101 to 7601.
/// </summary>
public enum EquipClassConstants
{
	MACE = 7101,
	HELMET = 7201,
	ARMOR = 7301,
	LEGGINGS = 7401,
	BOOTS = 7501,
	RING = 7601
}
