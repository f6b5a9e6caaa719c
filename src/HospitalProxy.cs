using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class HospitalProxy : Proxy {
	public new const string NAME = "HospitalProxy";
	public HospitalProxy() : base(NAME) {}
}
