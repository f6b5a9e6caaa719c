using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class QuickShopProxy : Proxy {
	public new const string NAME = "QuickShopProxy";
	public QuickShopProxy() : base(NAME) {}
}
