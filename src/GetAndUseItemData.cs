/// <summary>
/// What a get-and-use window offers: an item, and the gold it costs to buy and use at once.
/// </summary>
public class GetAndUseItemData
{
	public int itemID;
	public int gold;
	public string title;

	public GetAndUseItemData(int itemID, int gold, string title = "")
	{
		this.itemID = itemID;
		this.gold = gold;
		this.title = title;
	}
}
