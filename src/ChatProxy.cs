using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class ChatProxy : Proxy {
	public new const string NAME = "ChatProxy";
	public ChatProxy() : base(NAME) {}
}
