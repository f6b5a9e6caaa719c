using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The travelling merchant being traded with and its goods.
/// </summary>
public class MapMerchantProxy : Proxy
{
	public new const string NAME = "MapMerchantProxy";

	public MapMerchantVO merchant;
	public List<ApiMerchantSaledItem> items = new List<ApiMerchantSaledItem>();

	public MapMerchantProxy() : base(NAME) {}

	public static MapMerchantProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as MapMerchantProxy; }
	}

	/// <summary>Nothing in the project shows the merchant in the city, so its state is not kept.</summary>
	public void SeedMerchantVOInCity(ApiMerchantStatus status) { }

	public void SeedMerchant(MapMerchantVO merchant, List<ApiMerchantSaledItem> items)
	{
		this.merchant = merchant;
		SeedMerchantItems(items, false);
	}

	/// <summary>Replaces the goods; with notify the views are told to redraw them.</summary>
	public void SeedMerchantItems(List<ApiMerchantSaledItem> items, bool notify)
	{
		this.items = items ?? new List<ApiMerchantSaledItem>();
		if (notify)
			SendNotification(new DefaultNotication("update_merchant_items"));
	}
}
