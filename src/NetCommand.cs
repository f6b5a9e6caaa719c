/*
 * Maps the three network error names "netErrorNotification", "server_maintance" and "forbid_login"
 * to NetRTSCommand, so one command handles them all.
 */
using SELSAVIO.MVC;

public class NetCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		Facade.RegisterCommand("netErrorNotification", typeof (NetRTSCommand));
		Facade.RegisterCommand("server_maintance", typeof (NetRTSCommand));
		Facade.RegisterCommand("forbid_login", typeof (NetRTSCommand));
	}
}
