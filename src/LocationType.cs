/// <summary>
/// Two location kinds: City is zero and Field is one.
/// </summary>
public enum LocationType
{
	City,
	Field
}
