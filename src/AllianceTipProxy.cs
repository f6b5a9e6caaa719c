using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AllianceTipProxy : Proxy {
	public new const string NAME = "AllianceTipProxy";
	public AllianceTipProxy() : base(NAME) {}
}
