using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class WishingTreeProxy : Proxy {
	public new const string NAME = "WishingTreeProxy";
	public WishingTreeProxy() : base(NAME) {}
}
