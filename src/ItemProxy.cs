using System;
using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The player's items as id to count. The server always sends new whole counts, never changes.
/// </summary>
public class ItemProxy : Proxy
{
	public new const string NAME = "ItemProxy";
	/// <summary>The sword item that pays for cave monster attacks.</summary>
	public const int SWORD_ITEM_ID = 10901;

	private Dictionary<int, int> _items = new Dictionary<int, int>();

	public ItemProxy() : base(NAME) {}

	public static ItemProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ItemProxy; }
	}

	/// <summary>Replaces the whole inventory with rows of {"item_id", "count"}.</summary>
	public void SeedPlayerItems(List<object> inventory)
	{
		_items.Clear();
		if (inventory == null)
			return;
		foreach (object row in inventory)
			setCount(RowReader.Int(row, "item_id"), RowReader.Int(row, "count"));
	}

	/// <summary>Keys are item ids, values the new counts; 0 removes the item.</summary>
	public void ChangePlayerItems(Dictionary<string, int> inventory)
	{
		if (inventory == null)
			return;
		foreach (KeyValuePair<string, int> kv in inventory)
			setCount(int.Parse(kv.Key), kv.Value);
	}

	private void setCount(int id, int count)
	{
		if (count > 0)
			_items[id] = count;
		else
			_items.Remove(id);
	}

	public int getPlayerItemCount(int itemId)
	{
		int count;
		return _items.TryGetValue(itemId, out count) ? count : 0;
	}

	/// <summary>
	/// The items gained by new counts against the counts held now, so it is called before
	/// ChangePlayerItems. Items that did not grow are left out.
	/// </summary>
	public List<ItemVO> ItemsDValue(Dictionary<string, int> inventory)
	{
		List<ItemVO> items = new List<ItemVO>();
		if (inventory == null)
			return items;
		foreach (KeyValuePair<string, int> kv in inventory)
		{
			int id = int.Parse(kv.Key);
			int diff = kv.Value - getPlayerItemCount(id);
			if (diff > 0)
				items.Add(new ItemVO(id, diff));
		}
		return items;
	}

	/// <summary>Null for an item missing from the item table.</summary>
	public string getItemIconName(int itemId)
	{
		ItemGDS gds = GDSManager.Instance.GetItemGDS(itemId);
		return gds == null ? null : gds.ICON;
	}

	public string getItemIconPath(string iconName)
	{
		return "Textures/item/" + iconName;
	}

	/// <summary>Loads from the game's resources at once; the callback gets null for a missing icon.</summary>
	public void loadItemIconTexture2D(string path, Action<Texture2D> callback)
	{
		Texture2D tex = Resources.Load<Texture2D>(path);
		if (callback != null)
			callback(tex);
	}

	public void setAddTextColor(UILabel label)
	{
		label.color = new Color(0.2f, 0.9f, 0.2f);
	}

	public void setSubTextColor(UILabel label)
	{
		label.color = new Color(0.9f, 0.2f, 0.2f);
	}

	/// <summary>The get-and-use window of the sword item, at the price of its store row (0 if none).</summary>
	public GetAndUseItemData getAddSwordItemData()
	{
		StoreGDS store = GDSManager.Instance.storeGDS.Find(s => s.ITEM_ID == SWORD_ITEM_ID);
		return new GetAndUseItemData(SWORD_ITEM_ID, store == null ? 0 : store.STORE_PRICE);
	}
}
