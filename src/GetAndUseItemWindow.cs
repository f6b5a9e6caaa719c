/*
 * Fills the offer window from GetAndUseItemData through ItemProxy and shows the use button only
 * when the player owns at least one of the item. Both virtual button handlers end by hiding
 * QuickWindow.instance.
 */
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Offers an item: use one the player owns, or buy and use it at once for gold.
/// </summary>
[ContentID("getanduse_item_content")]
public class GetAndUseItemWindow : GKContent
{
	public UILabel titleLabel;
	public UITexture icon;
	public UILabel countLabel;
	public UILabel goldNumber;
	public GameObject useButton;

	protected GetAndUseItemData itemData;

	public override void Open(object data)
	{
		if (mediator != null)
		{
			base.Open(data);
		}
		else
		{
			initData(data as GetAndUseItemData);
		}
	}

	public virtual void initData(GetAndUseItemData itemData)
	{
		this.itemData = itemData;
		// itemData is stored before this return, so a null input clears the held data but leaves
		// the labels as they were.
		if (itemData == null) return;
		titleLabel.text = itemData.title;
		goldNumber.text = itemData.gold.ToString();
		int count = ItemProxy.Instance.getPlayerItemCount(itemData.itemID);
		countLabel.text = count.FormatWithComma();
		useButton.SetActive(count > 0);
		string iconName = ItemProxy.Instance.getItemIconName(itemData.itemID);
		if (!string.IsNullOrEmpty(iconName))
		{
			ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), (Texture2D texture) => {
				// The texture arrives later through this callback, which sets it only while this
				// != null holds.
				if (this != null) icon.mainTexture = texture;
			});
		}
	}

	public virtual void onClickUse()
	{
		QuickWindow.instance.Hide();
	}

	public virtual void onClickGetUse()
	{
		QuickWindow.instance.Hide();
	}

	// Sent upwards by the window's item buttons.
	public void clickItemUse(string id)
	{
		onClickUse();
	}

	public void clickItemGetUse(string id)
	{
		onClickGetUse();
	}
}
