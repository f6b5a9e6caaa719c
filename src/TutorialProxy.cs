using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class TutorialProxy : Proxy {
	public new const string NAME = "TutorialProxy";
	public TutorialProxy() : base(NAME) {}
}
