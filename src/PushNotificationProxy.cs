using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class PushNotificationProxy : Proxy {
	public new const string NAME = "PushNotificationProxy";
	public PushNotificationProxy() : base(NAME) {}
}
