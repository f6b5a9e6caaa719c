using SELSAVIO.MVC;

/// <summary>
/// The daily login activity, which starts over at each midnight of server time.
/// </summary>
public class ActivityLoginProxy : Proxy
{
	public new const string NAME = "ActivityLoginProxy";
	private const int DAY = 86400;

	/// <summary>Server time of the next reset; 0 until the server time is known.</summary>
	public int resetTime;

	public ActivityLoginProxy() : base(NAME) {}

	public static ActivityLoginProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ActivityLoginProxy; }
	}

	/// <summary>At the reset time, sets the next one and tells that the login activity reset.</summary>
	public void CheckResetTime()
	{
		int now = Settings.ServerTime;
		if (now <= 0 || now < resetTime)
			return;
		bool passed = resetTime != 0;
		resetTime = now - now % DAY + DAY;
		if (passed)
			SendNotification(new DefaultNotication("activity_login_reset"));
	}
}
