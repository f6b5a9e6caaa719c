/*
 * Stores a name and an untyped view component for subclasses to cast. The default interest map is
 * empty, so a plain Mediator hears nothing.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
	/// <summary>Binds a view component to notifications: ListNotificationInterests maps names to handlers.</summary>
	public class Mediator : Notifier
	{
		protected string m_mediatorName;
		protected object m_viewComponent;

		public Mediator(string mediatorName, object viewComponent = null)
		{
			// GetType() gives the most derived class, so a subclass named Foo that is given null
			// is registered as Foo.
			m_mediatorName = mediatorName ?? GetType().Name;
			m_viewComponent = viewComponent;
		}

		public string MediatorName {
			get { return m_mediatorName; }
		}

		public object ViewComponent {
			get { return m_viewComponent; }
		}

		public virtual IDictionary<string, Action<INotification>> ListNotificationInterests()
		{
			return new Dictionary<string, Action<INotification>>();
		}

		public virtual void OnRegister() { }

		public virtual void OnRemove() { }
	}
}
