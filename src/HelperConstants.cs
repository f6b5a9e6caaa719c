/// <summary>
/// Helper kinds from zero; NONE is zero and MAX is one past TRAP.
/// </summary>
public enum HelperConstants
{
	NONE,
	BUILDING,
	RESEARCH,
	TRAIN,
	MARCH,
	EQUIPMENT,
	HOSPITAL,
	TRAP,
	MAX
}
