using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The gift the server offers for rating the game; null when there is none.
/// </summary>
public class EvaGiftProxy : Proxy
{
	public new const string NAME = "EvaGiftProxy";

	public ApiServerGift gift;

	public EvaGiftProxy() : base(NAME) {}

	public static EvaGiftProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as EvaGiftProxy; }
	}

	public void SeedGift(ApiServerGift gift)
	{
		this.gift = gift;
		SendNotification(new DefaultNotication("eva_gift_change"));
	}
}
