/*
 * Requests the player's research state from the game server with message 13120 and an empty
 * parameter map, and seeds ResearchProxy with the returned techs in the reply callback.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

public class InitResearchCommand : SimpleCommand
{
   
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----InitResearchCommand----");
       
		Dictionary<string, object> param = new Dictionary<string, object>();
		GKNet.Instance.Send<ReceiveInitResearchVO>(NetAPI.GAME_SERVER, 13120, param, delegate(ReceiveInitResearchVO receive) {
			ResearchProxy.Instance.SeedPlayerResearchs(receive.techs);
		});
		// Sent outside the reply callback, so the hospital step starts without waiting for the
		// research reply.
		SendNotification(new DefaultNotication("initHospitalNotification"));
	}
}
