/// <summary>
/// Item display attribute with a single value, BACKPACK, equal to zero.
/// </summary>
public enum ITEM_DISPLAY_ATTR
{
	BACKPACK
}
