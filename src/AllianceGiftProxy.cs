using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AllianceGiftProxy : Proxy {
	public new const string NAME = "AllianceGiftProxy";
	public AllianceGiftProxy() : base(NAME) {}
}
