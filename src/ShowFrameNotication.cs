using SELSAVIO.MVC;

/// <summary>Asks the frame to open window id showing content contentId with data, in style styleId.</summary>
public class ShowFrameNotication : Notification
{
	public const string NAME = "showFrameNotification";
	public string id;
	public string contentId;
	public object data;
	public string styleId;

	public ShowFrameNotication(string id, string contentId, object data, string styleId) : base(NAME)
	{
		this.id = id;
		this.contentId = contentId;
		this.data = data;
		this.styleId = styleId;
	}
}
