using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AllianceStoreProxy : Proxy {
	public new const string NAME = "AllianceStoreProxy";
	public AllianceStoreProxy() : base(NAME) {}
}
