using SELSAVIO.MVC;

// Proxies the game registers whose data no part of the project reads yet.
public class AssetBundleProxy : Proxy {
	public new const string NAME = "AssetBundleProxy";
	public AssetBundleProxy() : base(NAME) {}
}
