namespace SELSAVIO.MVC
{
	/// <summary>Base of proxies, mediators and commands: reaches the facade and sends notifications.</summary>
	public class Notifier
	{
		public Facade Facade {
			get { return Facade.Instance; }
		}

		public void SendNotification(INotification notification)
		{
			Facade.SendNotification(notification);
		}
	}
}
