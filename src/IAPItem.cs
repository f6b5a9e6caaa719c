using GKClient;
using UnityEngine;

/// <summary>
/// A shop page: shows its packs in slots (name, gold, price) above the page points.
/// </summary>
public class IAPItem : ViewListItem
{
	public UIPanel panel;
	public UILabel[] nameLabels = new UILabel[0];
	public UILabel[] goldLabels = new UILabel[0];
	public UILabel[] priceLabels = new UILabel[0];

	protected IAPItemData data;

	public virtual void initData(IAPItemData data, int depth)
	{
		this.data = data;
		Data = data;
		if (panel != null)
		{
			panel.depth = depth;
		}
		for (int i = 0; i < nameLabels.Length; i++)
		{
			bool has = i < data.voList.Count;
			nameLabels[i].transform.parent.gameObject.SetActive(has);
			if (!has) continue;
			IapVO vo = data.voList[i];
			nameLabels[i].text = vo.Name;
			if (i < goldLabels.Length) goldLabels[i].text = vo.Gold.FormatWithComma();
			if (i < priceLabels.Length) priceLabels[i].text = PaymentProxy.Instance.localizedPriceString(PaymentProxy.Instance.getPrefabProductID(vo));
		}
	}

	/// <summary>Slot buttons are named by their slot index.</summary>
	public void OnClickBuy(GameObject button)
	{
		SendMessageUpwards("OnClickPaymentBuy", data.voList[System.Convert.ToInt32(button.name)]);
	}

	public void OnClickMore(GameObject button)
	{
		SendMessageUpwards("OnClickPaymentMore", data.voList[System.Convert.ToInt32(button.name)]);
	}
}
