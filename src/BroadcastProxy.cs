using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class BroadcastProxy : Proxy {
	public new const string NAME = "BroadcastProxy";
	public BroadcastProxy() : base(NAME) {}
}
