/*
 * Requests the player's skills with message 13110 and seeds SkillProxy from receive.skills when
 * the reply arrives.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

public class PlayerSkillCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----PlayerSkillCommand----");

		Dictionary<string, object> param = new Dictionary<string, object>();
		GKNet.Instance.Send<ReceiveInitSkillVO>(NetAPI.GAME_SERVER, 13110, param, delegate(ReceiveInitSkillVO receive) {
			SkillProxy.Instance.SeedPlayerSkills(receive.skills);
		});

		// Sent outside the reply callback, so the alliance research step does not wait for the
		// skill reply.
		SendNotification(new DefaultNotication("gdsAllianceResearchNotification"));
	}
}
