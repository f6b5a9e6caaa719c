/// <summary>
/// Map merchant purchase kinds from zero: common, over value, count limit.
/// </summary>
public enum MapMerchantBuyType
{
	COMMON,
	OVER_VALUE,
	COUNT_LIMIT
}
