using UnityEngine;

/// <summary>
/// A cave reward chest: closed until clicked, then shows the item it held and its count. Also
/// used as the row of the reward history list.
/// </summary>
public class SmallGameChest : ViewListItem
{
	public GameObject closed;
	public GameObject opened;
	public GameObject collected;
	public UITexture icon;
	public UILabel numberLabel;
	public UIButton button;
	public TweenScale openTween;

	public int index;
	public int itemID;
	public int number;
	public int mode;

	/// <summary>A closed chest in slot index for mode (0 normal, 1 premium).</summary>
	public void initData(int index, int mode)
	{
		this.index = index;
		this.mode = mode;
		itemID = 0;
		number = 0;
		closed.SetActive(true);
		opened.SetActive(false);
		collected.SetActive(false);
		enableButton();
	}

	public void setData(int index, int itemID, int number, int mode, bool isOpen, bool isCollected)
	{
		this.index = index;
		this.itemID = itemID;
		this.number = number;
		this.mode = mode;
		closed.SetActive(!isOpen);
		opened.SetActive(isOpen);
		collected.SetActive(isCollected);
		numberLabel.text = number > 0 ? "x" + number.FormatWithComma() : string.Empty;
		icon.mainTexture = null;
		string iconName = itemID > 0 ? ItemProxy.Instance.getItemIconName(itemID) : null;
		if (!string.IsNullOrEmpty(iconName))
		{
			ItemProxy.Instance.loadItemIconTexture2D(ItemProxy.Instance.getItemIconPath(iconName), (Texture2D texture) => {
				if (this != null && this.itemID == itemID) icon.mainTexture = texture;
			});
		}
		if (isOpen) disableButton(); else enableButton();
	}

	public void playAnimation()
	{
		closed.SetActive(false);
		opened.SetActive(true);
		openTween.ResetToBeginning();
		openTween.Play();
	}

	public void disableButton()
	{
		Utils.disabledButton(button);
	}

	public void enableButton()
	{
		Utils.enabledButton(button);
	}

	// NGUI click on the chest.
	public void OnClick()
	{
		SendMessageUpwards("ClickSmallGameChest", index);
	}
}
