/// <summary>
/// Building kind codes; NONE is -2, GROUND is -1, and real buildings start at 1.
/// </summary>
public enum BuildingConstants
{
	NONE = -2,
	GROUND,
	CASTLE = 1,
	WALLS,
	WATCHTOWER,
	DEPOT,
	BARRACKS,
	STABLES,
	RANGE,
	CHARIOT,
	MARKET,
	EMBASSY,
	BLACKSMITH,
	HALLOFWAR,
	DRILLGROUNDS,
	COLLEGE,
	HOSPITAL,
	FARM,
	LOGGINGCAMP,
	QUARRY,
	MINE,
	MILITARYTENT
}
