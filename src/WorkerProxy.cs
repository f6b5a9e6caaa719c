using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class WorkerProxy : Proxy {
	public new const string NAME = "WorkerProxy";
	public WorkerProxy() : base(NAME) {}
}
