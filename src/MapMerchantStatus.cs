/// <summary>
/// Map merchant phases from zero: prepare, open, close.
/// </summary>
public enum MapMerchantStatus
{
	PREPARE,
	OPEN,
	CLOSE
}
