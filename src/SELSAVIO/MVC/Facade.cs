/*
 * The hub is created lazily on the first Instance read, and its protected constructor leaves
 * Instance as the only way in for code outside subclasses. A notification reaches at most one
 * command type but any number of mediators.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
	/// <summary>
	/// The one hub: holds proxies by name, command types by notification name and mediators by name,
	/// and routes each notification to its command and to the mediators that listen to its name.
	/// </summary>
	public class Facade
	{
		private static Facade _instance;
		public static Facade Instance {
			get { return _instance ?? (_instance = new Facade()); }
		}

		private readonly Dictionary<string, Proxy> proxies = new Dictionary<string, Proxy>();
		private readonly Dictionary<string, Type> commands = new Dictionary<string, Type>();
		private readonly Dictionary<string, Mediator> mediators = new Dictionary<string, Mediator>();
		// mediator name -> its interests, read once when it is registered
		private readonly Dictionary<string, IDictionary<string, Action<INotification>>> interests = new Dictionary<string, IDictionary<string, Action<INotification>>>();

		protected Facade() { }

		public void RegisterProxy(Proxy proxy)
		{
			// Removing first means the old proxy's OnRemove runs before the new one's OnRegister,
			// even when both are the same instance.
			if (proxies.ContainsKey(proxy.ProxyName)) RemoveProxy(proxy.ProxyName);
			proxies[proxy.ProxyName] = proxy;
			proxy.OnRegister();
		}

		public Proxy RetrieveProxy(string proxyName)
		{
			Proxy proxy;
			// On a miss TryGetValue leaves proxy null, so an unknown name returns null instead of
			// throwing.
			proxies.TryGetValue(proxyName, out proxy);
			return proxy;
		}

		public bool HasProxy(string proxyName)
		{
			return proxies.ContainsKey(proxyName);
		}

		public Proxy RemoveProxy(string proxyName)
		{
			Proxy proxy;
			if (!proxies.TryGetValue(proxyName, out proxy)) return null;
			proxies.Remove(proxyName);
			proxy.OnRemove();
			return proxy;
		}

		public void RemoveAllProxy()
		{
			// The keys are copied first because RemoveProxy changes the dictionary, which would
			// break the enumeration.
			foreach (string name in new List<string>(proxies.Keys)) RemoveProxy(name);
		}

		/// <summary>Each notification of this name runs a new instance of commandType.</summary>
		public void RegisterCommand(string notificationName, Type commandType)
		{
			// A second registration for the same name replaces the first without notice.
			commands[notificationName] = commandType;
		}

		public bool HasCommand(string notificationName)
		{
			return commands.ContainsKey(notificationName);
		}

		public void RemoveCommand(string notificationName)
		{
			commands.Remove(notificationName);
		}

		public void RemoveAllCommand()
		{
			commands.Clear();
		}

		public void RegisterMediator(Mediator mediator)
		{
			if (mediators.ContainsKey(mediator.MediatorName)) RemoveMediator(mediator.MediatorName);
			mediators[mediator.MediatorName] = mediator;
			// A null map is stored as empty. Interests added to the mediator later take effect
			// only after it is registered again.
			interests[mediator.MediatorName] = mediator.ListNotificationInterests() ?? new Dictionary<string, Action<INotification>>();
			mediator.OnRegister();
		}

		public Mediator RetrieveMediator(string mediatorName)
		{
			Mediator mediator;
			mediators.TryGetValue(mediatorName, out mediator);
			return mediator;
		}

		public Mediator RemoveMediator(string mediatorName)
		{
			Mediator mediator;
			if (!mediators.TryGetValue(mediatorName, out mediator)) return null;
			mediators.Remove(mediatorName);
			// Dropping its interests means a removed mediator gets no later notifications.
			interests.Remove(mediatorName);
			mediator.OnRemove();
			return mediator;
		}

		public void RemoveAllMediator()
		{
			foreach (string name in new List<string>(mediators.Keys)) RemoveMediator(name);
		}

		/// <summary>Runs the command registered for the name, then every listening mediator's handler.</summary>
		public void SendNotification(INotification notification)
		{
			Type commandType;
			if (commands.TryGetValue(notification.Name, out commandType))
			{
				// The command runs first and synchronously, so the mediators then see whatever
				// state it left.
				ICommand command = (ICommand)Activator.CreateInstance(commandType);
				command.Execute(notification);
			}
			// Handlers are gathered before any of them runs, since a handler may register or
			// remove mediators and so change interests mid-loop. A mediator removed by an earlier
			// handler in the same send is still called.
			List<Action<INotification>> handlers = new List<Action<INotification>>();
			foreach (IDictionary<string, Action<INotification>> map in interests.Values)
			{
				Action<INotification> handler;
				if (map.TryGetValue(notification.Name, out handler) && handler != null) handlers.Add(handler);
			}
			foreach (Action<INotification> handler in handlers) handler(notification);
		}
	}
}
