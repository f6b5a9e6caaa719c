/// <summary>
/// Map view point kinds numbered 1 to 7 in declared order.
/// </summary>
public enum MapViewPointType
{
	EXPLORE = 1,
	CASTLE,
	TOWER,
	TROOPS,
	THRONE_TOWER,
	ALLIANCE_BUILDING,
	MERCHANT
}
