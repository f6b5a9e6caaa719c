/// <summary>Native view calls that are not part of the platform interface.</summary>
public static class GKOther
{
	/// <summary>Keeps the native surface view under the game's view.</summary>
	public static void SurfaceViewSetZOrderNotTop()
	{
		OASISPlatformCaller.OasisSurfaceViewSetZOrderNotTop();
	}
}
