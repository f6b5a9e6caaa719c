/// <summary>
/// City state codes; NONE is -1, and the new-user protection end is 24.
/// </summary>
public enum CityStatesConstants
{
	NONE = -1,
	WARNING = 1,
	BURNING,
	PROTECT,
	REINFORCE_TROOPS,
	REINFORCE_RES,
	CITY_FINISH_NEW_USER_PROTECT = 24
}
