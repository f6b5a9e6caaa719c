// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class MaterialGDS
{
	public int MATERIAL_ID;
	public int MATERIAL_TYPE;
}
