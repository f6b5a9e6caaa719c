/*
 * Shows one in-app purchase offer: the title, gold amount, struck-through old price, localized
 * price, bonus percentage and a list of gift rows. initData fills the labels from the IapVO,
 * appends its gifts to rewardDatas and reloads the list, which builds each row through
 * ItemForRowAtIndexPath and setItem. A completed offer shows the received panel. Otherwise a
 * one-second repeating timer updates the remaining time until OnDestroy cancels it.
 */
using UnityEngine;
using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;
using SELSAVIO.I18N;

[SELSAVIO.MVC.Register(typeof (IAPRewardViewMediator))]
[ContentID("iaprewardview_content")]
[RequireComponent(typeof (__RegisterMediator))]
public class IAPRewardView : BaseListView
{
	public UILabel titleLabel;
	public UILabel buyLabel;
	public UILabel goldLabel;
	public UILabel timeLabel;
	public UILabel priceLabel;
	public UILabel extraRewardLabel;
	public UILabel youReceivedLabel;
	public UILabel confirmLabel;
	public GameObject receivedGroup;
	
	GKClient.IapVO iapVO;
	/// <summary>
	/// Holds one int array per gift, in iapVO.gifts order; row n reads rewardDatas[n].
	/// </summary>
	List<int[]> rewardDatas;


	public void Awake()
	{
		base.Awake();
		rewardDatas = new List<int[]>();
	}


	public void initData(GKClient.IapVO iapVO)
	{
		this.iapVO = iapVO;
		initUI();
		// The fixed texts are set only on the first call; isInitUI comes from the base view.
		if (!isInitUI)
		{
			isInitUI = true;
			youReceivedLabel.text = SELSAVIO.I18N.I18n.T("common.purchase_completed_receive");
			confirmLabel.text = SELSAVIO.I18N.I18n.T("common.confirm");
		}
		Dictionary<string, object> args = new Dictionary<string, object>();
		// For example, an iap_value of 50 gives "+50%".
		args["percent"] = "+" + iapVO.IapGDS.iap_value + "%";
		extraRewardLabel.text = I18n.T("common.iap.itembonus", args);

		string productID = PaymentProxy.Instance.getPrefabProductID(iapVO);

		buyLabel.rtlConvert = false;
		// The value is passed as a fraction, so 50 becomes 0.5.
		buyLabel.text = PaymentProxy.Instance.originalPriceString(productID, iapVO.IapGDS.iap_value / 100f);
		UISprite blackLine = buyLabel.transform.parent.Find("black_line").GetComponent<UISprite>();
		// The strike line is 8 wider than the old price text, so it covers the text with a margin.
		blackLine.width = buyLabel.width + 8;

		priceLabel.rtlConvert = false;
		priceLabel.text = PaymentProxy.Instance.localizedPriceString(productID);
		goldLabel.text = iapVO.Gold.FormatWithComma();

		
		// Gifts are appended, not replaced, so clearData must run before each initData or rows
		// repeat.
		foreach (int[] parts in iapVO.gifts)
		{
			rewardDatas.Add(parts);
		}
		listView.ReloadData();

		if (iapVO.isShowComplete)
		{
			titleLabel.text = SELSAVIO.I18N.I18n.T("common.congratulation");
			timeLabel.transform.parent.gameObject.SetActive(false);
			// A completed offer needs no countdown, so a timer left from an earlier call is
			// stopped.
			if (IsInvoking("refreshToNextHourTime"))
			{
				CancelInvoke("refreshToNextHourTime");
			}
			buyLabel.transform.parent.gameObject.SetActive(false);
			receivedGroup.SetActive(true);
		}
		else
		{
			titleLabel.text = iapVO.Name;
			timeLabel.transform.parent.gameObject.SetActive(true);
			// The IsInvoking check keeps a single timer when initData runs more than once.
			if (!IsInvoking("refreshToNextHourTime"))
			{
				InvokeRepeating("refreshToNextHourTime", 0f, 1f);
			}
			buyLabel.transform.parent.gameObject.SetActive(true);
			receivedGroup.SetActive(false);
		}
		
	}
	
	public override ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
	{
		IAPRewardItem item = (IAPRewardItem) base.ItemForRowAtIndexPath(listView, index);
		setItem(item, index);
		return item;
	}
	
	public override void clearData()
	{
		base.clearData();
    	if (rewardDatas != null)
    	{
    		rewardDatas.Clear();
    	}
	}
	
	protected override int GetTotalNum(GKListView listView)
	{
		if (rewardDatas == null)
		{
			return 0;
		}
        return rewardDatas.Count;
	}
	
	public void OnClickPaymentBuy()
	{
        GKFrameManager.Instance.Hide(this.window.id);
		PaymentProxy.Instance.BuyProductID(PaymentProxy.Instance.getPrefabProductID(iapVO), iapVO.Id);
	}

	public void OnClickConfirmButton()
	{
		GKFrameManager.Instance.Hide(this.window.id);
	}

	public void refreshToNextHourTime()
	{
		// Skips the update while the label object itself is inactive.
		if (timeLabel.gameObject.activeSelf)
		{
			int time = PaymentProxy.Instance.toNextTime(iapVO.IapGDS);
			timeLabel.text = Formatter.FormatTime(time, false);
		}
	}

	public void OnDestroy()
	{
		base.OnDestroy();
		CancelInvoke();
	}

	public void setItem(IAPRewardItem item, int index)
	{
        // index stays below rewardDatas.Count because GetTotalNum reports that count.
        item.setItem(rewardDatas[index], index);
	}

}
