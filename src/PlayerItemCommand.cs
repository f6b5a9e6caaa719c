/*
 * Requests the player's inventory using the NetAPI.PLAYER_ITEMS message id and seeds ItemProxy
 * from receive.inventory in the reply callback.
 */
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
		GKNet.Instance.Send<ReceiveInitItemVO>(NetAPI.GAME_SERVER, NetAPI.PLAYER_ITEMS, param, delegate(ReceiveInitItemVO receive) {
			ItemProxy.Instance.SeedPlayerItems(receive.inventory);
		});
		// Sent outside the reply callback, so the buff data step starts without waiting for the
		// inventory.
		SendNotification(new DefaultNotication("gdsBuffNotification"));
	}
}
