namespace SELSAVIO.APP_VERSION
{
	public static class AppVersion
	{
		/// <summary>True in the right-to-left (Arabic) build: labels and layouts are mirrored.</summary>
		public static bool IS_ARABIC_VERSION = false;
	}
}
