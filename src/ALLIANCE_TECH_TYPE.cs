/// <summary>
/// Alliance tech categories numbered from 1: production, battle, other.
/// </summary>
public enum ALLIANCE_TECH_TYPE
{
	production = 1,
	battle,
	other
}
