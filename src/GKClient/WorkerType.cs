namespace GKClient
{
	/// <summary>Numbered as in HelperConstants.</summary>
	public enum WorkerType
	{
		BUILDING = 1,
		MARCH = 4
	}
}
