using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class VIPProxy : Proxy {
	public new const string NAME = "VIPProxy";
	public VIPProxy() : base(NAME) {}
}
