/// <summary>
/// The screen-wide layer: whether the full-screen wait indicator is up.
/// </summary>
public class GKScreen
{
	private static GKScreen instance;
	public static GKScreen Instance { get { return instance ?? (instance = new GKScreen()); } }

	public bool isShowFullIndicator;
}
