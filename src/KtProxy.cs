using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class KtProxy : Proxy {
	public new const string NAME = "KtProxy";
	public KtProxy() : base(NAME) {}
}
