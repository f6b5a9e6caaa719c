/*
 * SimpleCommand's Execute does nothing unless overridden. MacroCommand fixes its sub-command types
 * once at construction and makes fresh instances on each Execute.
 */
using System;
using System.Collections.Generic;

namespace SELSAVIO.MVC
{
	public interface ICommand
	{
		void Execute(INotification notification);
	}

	public class SimpleCommand : Notifier, ICommand
	{
		public virtual void Execute(INotification notification) { }
	}

	/// <summary>Runs its sub-commands, new instances, in the order they were added, with the same notification.</summary>
	public class MacroCommand : Notifier, ICommand
	{
		private readonly List<Type> subCommands = new List<Type>();

		public MacroCommand()
		{
			// This is a virtual call in the constructor: an override runs before the subclass's
			// constructor body, so it must not use state that body sets.
			InitializeMacroCommand();
		}

		protected virtual void InitializeMacroCommand() { }

		protected void AddSubCommand(Type commandType)
		{
			subCommands.Add(commandType);
		}

		public virtual void Execute(INotification notification)
		{
			foreach (Type commandType in subCommands)
			{
				// Each type needs a public parameterless constructor and must implement ICommand,
				// or this throws.
				ICommand command = (ICommand)Activator.CreateInstance(commandType);
				command.Execute(notification);
			}
		}
	}
}
