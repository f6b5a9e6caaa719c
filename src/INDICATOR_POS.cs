/// <summary>
/// Indicator anchor kinds numbered 1 to 5 in declared order.
/// </summary>
public enum INDICATOR_POS
{
	BUTTON = 1,
	CUSTOM,
	LIST,
	DIALOG,
	SCREEN
}
