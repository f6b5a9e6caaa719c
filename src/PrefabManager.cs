using SELSAVIO.MVC;

/// <summary>
/// Registered for the main game; prefabs are engine assets, which the project does not hold.
/// </summary>
public class PrefabManager : Proxy
{
	public new const string NAME = "PrefabManager";

	public PrefabManager() : base(NAME) {}
}
