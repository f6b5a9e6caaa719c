using SELSAVIO.MVC;

/// <summary>
/// "restart_game" starts the game over from the loading scene; "reconnect_game" opens the game
/// server's socket again, with its push and reconnect handlers, as at start, and binds it to the session.
/// </summary>
public class RecoveryCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		if (notification.Name == "restart_game")
		{
			NetRTS.RestartGame();
			return;
		}
		NetRTS.ActiveSocket(delegate() {
			NetProxy.Instance.Reconnect(NetIndicatorManager.Instance.Clear);
		});
	}
}
