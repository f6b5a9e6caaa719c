using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AllianceHelpProxy : Proxy {
	public new const string NAME = "AllianceHelpProxy";
	public AllianceHelpProxy() : base(NAME) {}
}
