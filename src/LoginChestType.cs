/// <summary>
/// Login chest tiers numbered 1 to 3: bronze, silver, gold.
/// </summary>
public enum LoginChestType
{
	bronze = 1,
	silver,
	gold
}
