/// <summary>
/// Purchase kinds numbered 1 to 7, with RANDOM set apart at 99.
/// </summary>
public enum IAPTypeConstants
{
	SPECIAL = 1,
	ADVANCE,
	NORMAL,
	WEEK_CARD,
	MONTH_CARD,
	QUARTER_CARD,
	YEAR_CARD,
	RANDOM = 99
}
