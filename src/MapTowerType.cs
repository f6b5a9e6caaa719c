/// <summary>
/// Map tower owner kinds from zero: mine, then allies.
/// </summary>
public enum MapTowerType
{
	MINE,
	ALLIES
}
