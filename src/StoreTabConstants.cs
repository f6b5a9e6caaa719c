/// <summary>
/// Store tabs; the lowercased name gives the tab title key "common." + name. 0 is the hot tab.
/// </summary>
public enum StoreTabConstants
{
	HOT,
	RESOURCE,
	WAR,
	BUFF,
	OTHER
}
