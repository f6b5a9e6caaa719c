using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using SELSAVIO.MVC;
using GKClient;
using GKServer;

/// <summary>
/// The purchase packs on offer (the server's list joined with GDS_iap_random) and the purchase
/// calls, which go through GKPlatform to the platform's store.
/// </summary>
public class PaymentProxy : Proxy
{
	public new const string NAME = "PaymentProxy";
	/// <summary>PlayerPrefs key of a started purchase, + the store's product id → the pack's iap_id.</summary>
	private const string PREFS_KEY = "GKGame_IAP_";

	/// <summary>Packs shown in the shop, ordered by iap_type.</summary>
	public List<IapVO> iapList = new List<IapVO>();
	/// <summary>Packs of type RANDOM.</summary>
	public List<IapVO> iapRandomList = new List<IapVO>();

	public PaymentProxy() : base(NAME) {}

	/// <summary>The GDS_iap_random rows, none before the tables load.</summary>
	private static List<IapRandomGDS> Rows {
		get { return GDSManager.Instance.iapRandomGDS ?? new List<IapRandomGDS>(); }
	}

	public static PaymentProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as PaymentProxy; }
	}

	/// <summary>Asks the server for the packs on offer and fills both lists.</summary>
	public void RequestIapList(Action done, Action failed = null)
	{
		GKNet.Instance.Send<IapListVO>(NetAPI.GAME_SERVER, NetAPI.IAP_LIST, new Dictionary<string, object>(), delegate(IapListVO receive) {
			SeedIapList(receive.iap_list);
			if (done != null) done();
		}, delegate(GK.Net.ServerPacket.Error err) {
			if (failed != null) failed();
			NetRTS.HandleSvrCode(err.error_no, err.error_msg);
		});
	}

	/// <summary>Each server pack with a GDS row becomes an IapVO (its name translated, the server's gift rows); packs without one are skipped.</summary>
	public void SeedIapList(List<ApiIap> list)
	{
		List<IapRandomGDS> rows = Rows;
		List<IapVO> packs = new List<IapVO>();
		foreach (ApiIap api in list ?? new List<ApiIap>()) {
			IapRandomGDS row = rows.Find(r => r.iap_id == api.iap_id);
			if (row == null) {
				continue;
			}
			packs.Add(new IapVO {
				Id = api.iap_id, Name = SELSAVIO.I18N.I18n.T(row.iap_name), Gold = row.gold, LimitLeft = api.limit_left,
				isShowComplete = api.limit_left <= 0, gifts = api.gifts ?? new List<int[]>(),
				IapGDS = new IapGDS { iap_id = row.iap_id, iap_type = row.iap_type, iap_value = row.iap_value,
					iap_name = row.iap_name, product_id = row.product_id, end_time = api.end_time }
			});
		}
		// IAPView groups neighbouring packs of one type, so the list is kept ordered by type.
		iapList = packs.Where(v => v.IapGDS.iap_type != (int)IAPTypeConstants.RANDOM).OrderBy(v => v.IapGDS.iap_type).ToList();
		iapRandomList = packs.Where(v => v.IapGDS.iap_type == (int)IAPTypeConstants.RANDOM).ToList();
	}

	/// <summary>ANY: every pack; NORMAL: the gold packs; GIFT: all the others.</summary>
	public List<IapVO> getIapList(IAPViewTypeConstants type)
	{
		switch (type) {
		case IAPViewTypeConstants.NORMAL:
			return iapList.FindAll(v => v.IapGDS.iap_type == (int)IAPTypeConstants.NORMAL);
		case IAPViewTypeConstants.GIFT:
			return iapList.FindAll(v => v.IapGDS.iap_type != (int)IAPTypeConstants.NORMAL);
		default:
			return new List<IapVO>(iapList);
		}
	}

	/// <summary>For the shop screen: fetches the packs under the screen's indicator, then sends purchaseUIInitialzed.</summary>
	public void InitIAPForUI(Action showIndicator, Action hideIndicator)
	{
		if (showIndicator != null) showIndicator();
		RequestIapList(delegate() {
			if (hideIndicator != null) hideIndicator();
			SendNotification(new DefaultNotication("purchaseUIInitialzed"));
		}, hideIndicator);
	}

	/// <summary>Starts the platform's store.</summary>
	public void InitIAPForLogic() { GKPlatform.Instance.InitIAPForLogic(); }

	public bool isIAPInitialized() { return GKPlatform.Instance.IsIAPInitialized(); }

	public string localizedPriceString(string productID) { return GKPlatform.Instance.LocalizedPriceString(productID); }

	public string originalPriceString(string productID, float percent) { return GKPlatform.Instance.OriginalPriceString(productID, percent); }

	/// <summary>The platform's product id for the game's id.</summary>
	public string getPrefabProductID(string originId) { return GKPlatform.Instance.GetProductID(originId); }

	public string getPrefabProductID(IapVO iap) { return getPrefabProductID(iap.IapGDS.product_id); }

	public void BuyProductID(string productID, int iapId) { GKPlatform.Instance.BuyProductID(productID, iapId); }

	/// <summary>Seconds until the offer ends, or with no end until the next full hour.</summary>
	public int toNextTime(IapGDS gds)
	{
		int now = Settings.ServerTime;
		if (gds.end_time > 0) {
			return Math.Max(gds.end_time - now, 0);
		}
		return 3600 - now % 3600;
	}

	public void savePurchasePlayerPrefs(int iapId, string productID) { PlayerPrefs.SetInt(PREFS_KEY + productID, iapId); }

	/// <summary>0 when no started purchase is recorded for the product.</summary>
	public int getIapIDFromPlayerPrefs(string productID) { return PlayerPrefs.GetInt(PREFS_KEY + productID, 0); }

	public void deletePurchasePlayerPrefs(string productID) { PlayerPrefs.DeleteKey(PREFS_KEY + productID); }

	/// <summary>True when no GDS pack's product has a started purchase recorded.</summary>
	public bool isIapSavingNotExisting()
	{
		return Rows.All(r => getIapIDFromPlayerPrefs(getPrefabProductID(r.product_id)) == 0);
	}

	/// <summary>The iap_id of the ADVANCE pack sold as this store product, else 0.</summary>
	public int getAdvanceIDFromGDS(string productID)
	{
		IapRandomGDS row = Rows.Find(r => r.iap_type == (int)IAPTypeConstants.ADVANCE && getPrefabProductID(r.product_id) == productID);
		return row == null ? 0 : row.iap_id;
	}

	public void hideScreenIndicator()
	{
		SendNotification(new ScreenIndicatorNotification("hide_screen_indicator", false));
	}
}
