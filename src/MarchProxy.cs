using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class MarchProxy : Proxy {
	public new const string NAME = "MarchProxy";
	public MarchProxy() : base(NAME) {}
}
