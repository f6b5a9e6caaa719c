// Rows of the game data tables (src/Resources/gds/*.csv); CSVMap fills each public field from the column of the same name.
public class StoreGDS
{
	public int ID;
	public int ITEM_ID;
	public int TAB;
	public int ORDER;
	public int STORE_PRICE;
	public int HOT_NUM;
}
