using SELSAVIO.MVC;

/// <summary>
/// Runs the startup subcommands in the order they are added.
/// </summary>
public class StartUpCommand : MacroCommand
{

	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
	}

	/// <summary>
	/// Initializes the Macro Command with sub command classes in oder
	/// </summary>
	protected override void InitializeMacroCommand()
	{ 
		// Proxies first: every later subcommand depends on them.
		AddSubCommand(typeof(ModelCommand)); // Facade.RegisterProxy for common data in game as a Model
		AddSubCommand(typeof(SoundCommand));
		// Error handlers are registered before login so connection failures are caught.
		AddSubCommand(typeof(NetCommand)); // Facade.RegisterCommand for Game Net RTS in game as a Command
		// Login completes asynchronously; the server connection starts from its result.
		AddSubCommand(typeof(SDKCommand)); // Platform login, then connect to the server
		AddSubCommand(typeof(AfterNetConnectCommand));
		AddSubCommand(typeof(FTECommand)); 
	}
}
