/*
 * Fetches the player's gift into EvaGiftProxy and claims it. A claim applies the returned
 * inventory and plays a reward fly animation from flyPos. If the server marks the gift with status
 * 2, the claim also clears the stored gift.
 */
using System.Collections.Generic;
using System;
using GK.Net;
using GKServer;
using UnityEngine;

public partial class NetProxy
{

	public void GetPlayerEvaGift()
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		
		GKNet.Instance.Send<EvaGiftDataVO>( 
                        NetAPI.GAME_SERVER,
			NetAPI.PLAYER_EVA_GITF,
			postData, 
			delegate(EvaGiftDataVO receive) {
				EvaGiftProxy.Instance.SeedGift(receive.server_gift);
			}
                );
	}

	public void ClaimPlayerEvaGift(Vector3 flyPos, NetIndicatorVO vo, Action callback = null)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();

		NetIndicatorManager.Instance.ShowIndicator(NetAPI.ACTIVE_PLAYER_GIFT, vo);

		GKNet.Instance.Send<EvaGiftRewardVO>( 
		                                    NetAPI.GAME_SERVER,
		                                    NetAPI.ACTIVE_PLAYER_GIFT,
		                                    postData, 
		                                    delegate(EvaGiftRewardVO receive) {

			// Status 2 clears the local gift by seeding null; any other status, or a missing
			// server_gift, leaves the gift as it is.
			if(receive.server_gift != null && receive.server_gift.status == 2){
				EvaGiftProxy.Instance.SeedGift(null);
			}

			ApiReceiveRewardsVO changeReward = new GKServer.ApiReceiveRewardsVO();
			changeReward.inventory = receive.inventory;

			// rewards is computed before ChangePlayerItems applies the same inventory, so
			// GetChangeRewards works on the items as they were before the claim.
			Dictionary<string, int> rewards = GameRewardsProxy.Instance.GetChangeRewards(changeReward);

			ItemProxy.Instance.ChangePlayerItems(receive.inventory);
			this.SendNotification(new OpenRewardsEffectNotication(flyPos, changeReward, rewards));	

					if(callback != null)
					{
						callback();
					}
		});		                     	
	}
}
