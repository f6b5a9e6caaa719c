/*
 * Carries the id of a frame to hide, always under one fixed name.
 */
using SELSAVIO.MVC;

public class HideFrameNotication : Notification
{
	public const string NAME = "hideFrameNotification";
	public string id;

	public HideFrameNotication(string id) : base(NAME)
	{
		this.id = id;
	}
}
