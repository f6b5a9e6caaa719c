using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class TroopProxy : Proxy {
	public new const string NAME = "TroopProxy";
	public TroopProxy() : base(NAME) {}
}
