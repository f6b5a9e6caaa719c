public enum ItemConstants
{
	/// <summary>
	/// Item categories from zero: hot, resource, war, buff, other.
	/// </summary>
	HOT,
	RESOURCE,
	WAR,
	BUFF,
	OTHER
}
