/*
 * Reads the castle achievement list and claims the reward for one achievement. Both calls hand the
 * returned achievement list to the caller. The claim also applies any reward items to the player's
 * inventory and passes failures to the caller's error action.
 */
using System.Collections.Generic;
using System;
using GK.Net;
using GKServer;
using GKClient;
using UnityEngine;

public partial class NetProxy
{
    /** 获取存储在服务器的成就列表 */
    public void getCastleAchievementList(Action<List<CastleAchievementVO>> callback){
        Dictionary<string, object> postData = new Dictionary<string, object>();
        GKNet.Instance.Send<CastleAchievementListVO>(
            NetAPI.GAME_SERVER,
            NetAPI.LIST_CASTLE_ACHIEVEMENT,
            postData,
            delegate(CastleAchievementListVO receive) {
                // When the reply has no achievement_list, the callback is skipped, so a caller
                // waiting on it gets no call at all.
                if(receive.achievement_list != null && callback != null){
                    callback(receive.achievement_list);
                }
            }
        );
    }

    /** 请求领取成就奖励 */
    public void ClaimCastleAchievement(int aid, Action<List<CastleAchievementVO>> callback, Action error){
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["aid"] = aid;
        GKNet.Instance.Send1<ClaimCastleAchievementVO>(
            NetAPI.GAME_SERVER,
            NetAPI.CLAIM_CASTLE_ACHIEVEMENT,
            postData,
            delegate(ClaimCastleAchievementVO receive) {
                if(receive.achievement_list != null && callback != null){
                    callback(receive.achievement_list);
                }
                // The list callback runs before reward items are applied, so the callback sees the
                // inventory as it was before the claim.
                if(receive.rewards != null){
                    ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);
                }
            },
            error
        );
    }
}
