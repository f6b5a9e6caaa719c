using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class MessageProxy : Proxy {
	public new const string NAME = "MessageProxy";
	public MessageProxy() : base(NAME) {}
}
