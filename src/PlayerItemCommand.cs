using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

public class PlayerItemCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----PlayerItemCommand----");

		Dictionary<string, object> param = new Dictionary<string, object>();
		// The item request is not awaited; the next step starts immediately.
		GKNet.Instance.Send<ReceiveInitItemVO>(NetAPI.GAME_SERVER, 13008, param, delegate(ReceiveInitItemVO obj) {
			ItemProxy.Instance.SeedPlayerItems(obj.inventory);
		});
		// Buff config loads next.
		SendNotification(new DefaultNotication("gdsBuffNotification"));
	}
}
