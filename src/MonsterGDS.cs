// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class MonsterGDS
{
	public int ID;
	public string NAME;
	public string DESC;
	public int TYPE;
}
