// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class IapRandomGDS
{
	public int iap_id;
	public string iap_name;
	public int iap_type;
	public int iap_value;
	public int gold;
	public string product_id;
}
