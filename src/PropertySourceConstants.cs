/// <summary>
/// Where a property effect comes from. Starts at 1.
/// </summary>
public enum PropertySourceConstants
{
	SKILL = 1
}
