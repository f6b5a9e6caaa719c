namespace SELSAVIO.MVC
{
	public interface INotification
	{
		string Name { get; }
	}

	/// <summary>Base of the game's notification classes; the name picks the command and the mediator handlers.</summary>
	public class Notification : INotification
	{
		protected string m_name;

		public Notification(string name)
		{
			m_name = name;
		}

		public string Name {
			get { return m_name; }
		}
	}
}
