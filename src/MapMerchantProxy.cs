using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The travelling merchants: the state of the one in the player's city, the merchant being
/// traded with and its goods.
/// </summary>
public class MapMerchantProxy : Proxy
{
	public new const string NAME = "MapMerchantProxy";

	public ApiMerchantStatus cityMerchant;
	public MapMerchantVO merchant;
	public List<ApiMerchantSaledItem> items = new List<ApiMerchantSaledItem>();

	public MapMerchantProxy() : base(NAME) {}

	public static MapMerchantProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as MapMerchantProxy; }
	}

	public void SeedMerchantVOInCity(ApiMerchantStatus status)
	{
		cityMerchant = status;
	}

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
