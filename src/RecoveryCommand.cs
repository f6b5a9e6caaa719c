using SELSAVIO.MVC;

/// <summary>
/// "restart_game" starts the game over from the loading scene; "reconnect_game" opens the game
/// server's socket again and, once it is back, restarts the screen indicator.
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
		NetProxy.Instance.ReconnectGameServer(delegate() {
			SocketProxy.Instance.ReStartScreenIndicator();
			NetIndicatorManager.Instance.Clear();
		});
	}
}
