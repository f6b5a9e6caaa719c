using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class EquipProxy : Proxy {
	public new const string NAME = "EquipProxy";
	public EquipProxy() : base(NAME) {}
}
