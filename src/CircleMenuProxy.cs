using SELSAVIO.MVC;

/// <summary>
/// The ring menu shown around a tapped city or map object.
/// </summary>
public class CircleMenuProxy : Proxy
{
	public new const string NAME = "CircleMenuProxy";

	public bool isShow;

	public CircleMenuProxy() : base(NAME) {}

	public static CircleMenuProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as CircleMenuProxy; }
	}

	public void HideMenu()
	{
		if (!isShow)
			return;
		isShow = false;
		SendNotification(new DefaultNotication("hide_circle_menu"));
	}
}
