/// <summary>
/// Purchase view filters from zero: any, gift, normal.
/// </summary>
public enum IAPViewTypeConstants
{
	ANY,
	GIFT,
	NORMAL
}
