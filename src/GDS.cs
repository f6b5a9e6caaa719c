/// <summary>Names of the game data tables that code picks at run time.</summary>
public static class GDS
{
	/// <summary>The language table loaded into I18n.</summary>
	public static string GDS_language = "GDS_language_en";
}
