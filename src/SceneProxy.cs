using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class SceneProxy : Proxy {
	public new const string NAME = "SceneProxy";
	public SceneProxy() : base(NAME) {}
}
