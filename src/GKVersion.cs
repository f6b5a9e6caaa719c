public static class GKVersion
{
	/// <summary>A development build: signs in to the test line server.</summary>
	public static bool IsDev = false;
}
