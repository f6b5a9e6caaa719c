using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class SevenDaysLoginProxy : Proxy {
	public new const string NAME = "SevenDaysLoginProxy";
	public SevenDaysLoginProxy() : base(NAME) {}
}
