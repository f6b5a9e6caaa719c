using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class BuildingProxy : Proxy {
	public new const string NAME = "BuildingProxy";
	public BuildingProxy() : base(NAME) {}
}
