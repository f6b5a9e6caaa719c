/*
 * Fetches the VIP quest task list with message 16090, storing its refresh time and tasks in
 * TaskProxy under the VIP quest type, then sends "initIapListNotification".
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;
public class InitVipTaskCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>

	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----InitVipTaskCommand----");

		// The same type value is sent as the "type" parameter and reused in the callback, so the
		// reply is filed under the VIP quest type.
		int type = (int)GLOBALTaskType.VIP_QUEST;
		Dictionary<string, object> param = new Dictionary<string, object>();
		param.Add("type", type);
		GKNet.Instance.Send<GetAllianceTaskListVO>(NetAPI.GAME_SERVER, 16090, param, delegate(GetAllianceTaskListVO receive) {
			TaskProxy.Instance.updateTimeTaskRefreshTime( receive.refresh ,type);
			// The refresh time is applied on every reply, but initPlayerTimeTasks runs only when
			// both list and gds_list are non-null.
			if( receive.list != null && receive.gds_list != null){
				TaskProxy.Instance.initPlayerTimeTasks( receive.list ,receive.gds_list ,type);
			}
		});

		SendNotification( new DefaultNotication("initIapListNotification"));
	}
}
