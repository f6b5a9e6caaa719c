using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Short messages shown one after another; the toaster view takes them with the "show_toaster"
/// notification.
/// </summary>
public class ToasterProxy : Proxy
{
	public new const string NAME = "ToasterProxy";

	public class Toast
	{
		public string message;
		public string icon;
		public float delay;
	}

	public Queue<Toast> toasts = new Queue<Toast>();

	public ToasterProxy() : base(NAME) {}

	public static ToasterProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ToasterProxy; }
	}

	/// <summary>Queues the message with its icon sprite, to show after delay seconds.</summary>
	public void ShowToaster(string message, string icon, float delay = 0)
	{
		toasts.Enqueue(new Toast { message = message, icon = icon, delay = delay });
		SendNotification(new DefaultNotication("show_toaster"));
	}
}
