/// <summary>
/// Bookmark categories; ALL is -1, and real categories start at zero.
/// </summary>
public enum BookMarkType
{
	ALL = -1,
	FAVORITE,
	FRIEND,
	ENEMIES
}
