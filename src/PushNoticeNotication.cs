/*
 * A notification with no payload, always named by PUSH_NOTICE.
 */
using SELSAVIO.MVC;

public class PushNoticeNotication : Notification
{
	public const string PUSH_NOTICE = "pushNoticeNotification";

	public PushNoticeNotication() : base(PUSH_NOTICE) { }
}
