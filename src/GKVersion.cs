public static class GKVersion
{
	/// <summary>A development build (Unity's DEVELOPMENT_BUILD): signs in to the test line server, shows the ping.</summary>
#if DEVELOPMENT_BUILD
	public static bool IsDev = true;
#else
	public static bool IsDev = false;
#endif
}
