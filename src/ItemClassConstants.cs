/// <summary>
/// Item class codes; only MATERIAL is declared, with value 5.
/// </summary>
public enum ItemClassConstants
{
	MATERIAL = 5
}
