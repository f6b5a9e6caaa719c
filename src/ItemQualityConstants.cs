/// <summary>
/// Item quality tiers 1 to 6; MAX shares 6 with ORANGE.
/// </summary>
public enum ItemQualityConstants
{
	WHITE = 1,
	GREEN,
	BLUE,
	PURPLE,
	RED,
	ORANGE,
	MAX = 6
}
