using SELSAVIO.MVC;

/// <summary>Loading progress: percent 0..100 and the step's name.</summary>
public class LoadingNotication : Notification
{
	public const string NAME = "loadingNotification";
	public int percent;
	public string step;

	public LoadingNotication(int percent, string step) : base(NAME)
	{
		this.percent = percent;
		this.step = step;
	}
}
