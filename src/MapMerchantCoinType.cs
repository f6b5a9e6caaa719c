/// <summary>
/// Map merchant currency kinds numbered 1 to 3: item, gold, resource.
/// </summary>
public enum MapMerchantCoinType
{
	ITEM = 1,
	GOLD,
	RES
}
