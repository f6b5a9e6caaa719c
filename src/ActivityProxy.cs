using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class ActivityProxy : Proxy {
	public new const string NAME = "ActivityProxy";
	public ActivityProxy() : base(NAME) {}
}
