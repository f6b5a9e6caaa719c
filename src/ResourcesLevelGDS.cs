// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class ResourcesLevelGDS
{
	public int ID;
	public int RESOURCE_TYPE;
	public int LEVEL;
	public int MONSTER_ID;
}
