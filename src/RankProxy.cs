using SELSAVIO.MVC;

/// <summary>
/// The rankings, which the server refreshes at refreshTime (server time; 0 when none is due).
/// </summary>
public class RankProxy : Proxy
{
	public new const string NAME = "RankProxy";

	public int refreshTime;

	public RankProxy() : base(NAME) {}

	public static RankProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as RankProxy; }
	}

	/// <summary>When the refresh time comes, clears it and tells that the rankings are due.</summary>
	public void HandleCountDown()
	{
		if (refreshTime > 0 && refreshTime <= Settings.ServerTime)
		{
			refreshTime = 0;
			SendNotification(new DefaultNotication("rank_refresh"));
		}
	}
}
