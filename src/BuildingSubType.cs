/// <summary>
/// Building actions numbered from 1: create, level up, destroy.
/// </summary>
public enum BuildingSubType
{
	CREATE = 1,
	LEVELUP,
	DESTROY
}
