using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class BlockListProxy : Proxy {
	public new const string NAME = "BlockListProxy";
	public BlockListProxy() : base(NAME) {}
}
