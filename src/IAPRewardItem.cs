using UnityEngine;

/// <summary>
/// A reward row, a pack's gift or an obtained item: the item's icon and count ({type, id, count});
/// odd rows are striped.
/// </summary>
public class IAPRewardItem : ViewListItem
{
	public UITexture icon;
	public UILabel countLabel;
	public GameObject stripe;

	public void setItem(int[] reward, int index)
	{
		Data = reward;
		countLabel.text = "x" + reward[2].FormatWithComma();
		stripe.SetActive(index % 2 == 1);
		icon.mainTexture = null;
		string iconName = ItemProxy.Instance.getItemIconName(reward[1]);
		if (!string.IsNullOrEmpty(iconName))
		{
			ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), (Texture2D texture) => {
				if (this != null) icon.mainTexture = texture;
			});
		}
	}
}
