/// <summary>
/// Map cell kinds; NONE is -1, and real kinds run from 1 to 13.
/// </summary>
public enum MapTypeConstants
{
	NONE = -1,
	PLAYER_VIEW = 1,
	CITY,
	MONSTER,
	FOOD,
	WOOD,
	STONE,
	ORE,
	GOLD,
	MARCH_ROUTE,
	RESIDE,
	THRONE,
	THRONE_TOWER,
	ALLIANCE_BUILDING
}
