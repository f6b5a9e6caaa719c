using SELSAVIO.MVC;

/// <summary>Shows, hides or restarts the full-screen net indicator.</summary>
public class ScreenIndicatorNotification : Notification
{
	public bool isCount;
	public int condition = -1;

	public ScreenIndicatorNotification(string name, bool isCount) : base(name)
	{
		this.isCount = isCount;
	}

	public ScreenIndicatorNotification(string name, int condition) : base(name)
	{
		this.condition = condition;
	}
}
