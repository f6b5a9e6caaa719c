using System.Collections.Generic;
using GKServer;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>Plays the reward flight from flyPos: rewards as received, changes = item id → amount gained (may be null).</summary>
public class OpenRewardsEffectNotication : Notification
{
	public const string NAME = "playRewardsEffect";
	public Vector3 flyPos;
	public ApiReceiveRewardsVO rewards;
	public Dictionary<string, int> changes;

	public OpenRewardsEffectNotication(Vector3 flyPos, ApiReceiveRewardsVO rewards, Dictionary<string, int> changes) : base(NAME)
	{
		this.flyPos = flyPos;
		this.rewards = rewards;
		this.changes = changes;
	}
}
