/// <summary>
/// Alliance building kinds; the resource site is -1, the others count from 1.
/// </summary>
public enum AllianceBuildingType
{
	RESOOURCE_SITE = -1,
	CITY = 1,
	FLAG,
	TOWER
}
