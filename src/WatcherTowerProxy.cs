using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class WatcherTowerProxy : Proxy {
	public new const string NAME = "WatcherTowerProxy";
	public WatcherTowerProxy() : base(NAME) {}
}
