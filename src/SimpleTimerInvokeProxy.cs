using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class SimpleTimerInvokeProxy : Proxy {
	public new const string NAME = "SimpleTimerInvokeProxy";
	public SimpleTimerInvokeProxy() : base(NAME) {}
}
