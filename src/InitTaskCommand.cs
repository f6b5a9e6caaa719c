/*
 * Requests the player's task list with message 13151 and passes mission_list to
 * TaskProxy.initPlayerTasks when the reply arrives.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

public class InitTaskCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>

	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----InitTaskCommand----");

		Dictionary<string, object> param = new Dictionary<string, object>();
		GKNet.Instance.Send<ReceiveInitTaskVO>(NetAPI.GAME_SERVER, 13151, param, delegate(ReceiveInitTaskVO receive) {
			TaskProxy.Instance.initPlayerTasks( receive.mission_list );
		});

		// Sent outside the reply callback, so the alliance task step does not wait for the task
		// reply.
		SendNotification( new DefaultNotication("initAllianceTaskNotification"));
	}
}
