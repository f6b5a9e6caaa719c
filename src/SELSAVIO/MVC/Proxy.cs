namespace SELSAVIO.MVC
{
	/// <summary>Holds a piece of the game's data under a name.</summary>
	public class Proxy : Notifier
	{
		protected string m_proxyName;

		/// <summary>The data the proxy holds where it has no member of its own for it.</summary>
		public object Data;

		public Proxy(string proxyName)
		{
			m_proxyName = proxyName;
		}

		public string ProxyName {
			get { return m_proxyName; }
		}

		public virtual void OnRegister() { }

		public virtual void OnRemove() { }
	}
}
