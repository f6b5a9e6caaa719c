using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AllianceResearchProxy : Proxy {
	public new const string NAME = "AllianceResearchProxy";
	public AllianceResearchProxy() : base(NAME) {}
}
