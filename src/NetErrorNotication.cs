using SELSAVIO.MVC;
using SELSAVIO.Net;

/// <summary>
/// A network error (error, with sender and data) or an alert to show on the loading screen (alertInfo),
/// both under NAME; the string form sends a bare notification of that name.
/// </summary>
public class NetErrorNotication : Notification
{
	public const string NAME = "netErrorNotification";
	public object sender;
	public GKWebSocketErrors error;
	public object data;
	public AlertInfo alertInfo;

	public NetErrorNotication(object sender, GKWebSocketErrors error, object data = null) : base(NAME)
	{
		this.sender = sender;
		this.error = error;
		this.data = data;
	}

	public NetErrorNotication(string name) : base(name) { }

	public NetErrorNotication(AlertInfo info) : base(NAME)
	{
		alertInfo = info;
	}
}
