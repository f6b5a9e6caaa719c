/// <summary>
/// Holds one IAP id constant, QUEUE, equal to 92000000.
/// </summary>
public enum IAPIDConstants
{
	QUEUE = 92000000
}
