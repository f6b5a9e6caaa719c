/// <summary>
/// Map resource state with one value, GATHERING_STATE, equal to 1.
/// </summary>
public enum MapResoruceState
{
	GATHERING_STATE = 1
}
