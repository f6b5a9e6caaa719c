/*
 * Sends requests for the cave monster mini game: reading its state, attacking, switching mode,
 * opening a chest and claiming rewards. Every successful reply writes cave_mon into SmallGameProxy
 * before doing anything else. After that, the info and mode calls send "update_cave_monster_info",
 * while attack and claim hand the reward dictionary to the caller. Failures go to an action
 * supplied by the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GK.Net;
using GKServer;
using GKClient;

public partial class NetProxy
{
    /** 获取地图编辑器小游戏信息 */
    public void GetCaveMonsterInfo(Action showIndicator, Action hideIndicator)
    {

        // The indicator is shown before sending. It is hidden either after a successful reply has
        // been seeded and announced, or on failure, because hideIndicator is also Send1's failure
        // argument.
        if (showIndicator != null)
            showIndicator();

        GKNet.Instance.Send1<ReceiveCaveMonster>(
            NetAPI.GAME_SERVER,
            NetAPI.GET_CAVE_MONSTER_INFO,
            new Dictionary<string, object>(),
            delegate (ReceiveCaveMonster receive) {

                //数据保存
                SmallGameProxy.Instance.SeedMonsterInfo(receive.cave_mon);

                this.SendNotification(new DefaultNotication("update_cave_monster_info"));

                if (hideIndicator != null)
                    hideIndicator();
            },
            hideIndicator
        );
    }

    /** 攻击小怪 */
    public void AttackCaveMonster(Action<Dictionary<string, int>> callback, Action<ServerPacket.Error> error)
    {

        // Attack posts an empty body, and its rewards are passed to callback without a null check,
        // unlike the claim call.
        GKNet.Instance.Send<ReceiveAttackCaveMonster>(
            NetAPI.GAME_SERVER,
            NetAPI.ATTACK_CAVE_MONSTER,
            new Dictionary<string, object>(),
            delegate (ReceiveAttackCaveMonster receive) {

                //数据保存
                SmallGameProxy.Instance.SeedMonsterInfo(receive.cave_mon);

                //回调
                if (callback != null)
                    callback(receive.rewards);
            },
            error
        );
    }

    /** 小怪切换自战/演戏模式 */
    public void SwitchAttackCaveMode(int mode, Action callback, Action<ServerPacket.Error> error)
    {

        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["to_mode"] = mode;

        GKNet.Instance.Send<ReceiveCaveMonster>(
            NetAPI.GAME_SERVER,
            NetAPI.SWITCH_MODE_CAVE_MONSTER,
            postData,
            delegate (ReceiveCaveMonster receive) {

                //数据保存
                SmallGameProxy.Instance.SeedMonsterInfo(receive.cave_mon);

                // Unlike OpenCaveMonstChest, switching mode also notifies views before the
                // callback runs.
                this.SendNotification(new DefaultNotication("update_cave_monster_info"));

                if (callback != null)
                    callback();
            },
            error
        );
    }

    /** 打开宝箱 */
    public void OpenCaveMonstChest(int no, int slot_id, Action callback, Action<ServerPacket.Error> error)
    {

        Dictionary<string, object> postData = new Dictionary<string, object>();
        // no and slot_id are posted as given. The callback receives no arguments, so the result
        // has to be read from SmallGameProxy after seeding.
        postData["no"] = no;
        postData["slot_id"] = slot_id;

        GKNet.Instance.Send<ReceiveCaveMonster>(
            NetAPI.GAME_SERVER,
            NetAPI.OPEN_CAVE_MONSTER_CHEST,
            postData,
            delegate (ReceiveCaveMonster receive) {

                //数据保存
                SmallGameProxy.Instance.SeedMonsterInfo(receive.cave_mon);

                if (callback != null)
                    callback();
            },
            error
        );
    }

    /** 领取小怪奖励 */
    public void ClaimCaveMonstReward(Action callback, Action<Dictionary<string, int>> rewardCallback, Action<ServerPacket.Error> error)
    {

        Dictionary<string, object> postData = new Dictionary<string, object>();

        GKNet.Instance.Send<ReceiveAttackCaveMonster>(
            NetAPI.GAME_SERVER,
            NetAPI.CLAIM_CAVE_MONSTER_REWARD,
            postData,
            delegate (ReceiveAttackCaveMonster receive) {

                //数据保存
                SmallGameProxy.Instance.SeedMonsterInfo(receive.cave_mon);

                // callback runs before rewardCallback, and rewardCallback is skipped when the
                // reply has no rewards.
                if (callback != null)
                    callback();

                if(rewardCallback != null && receive.rewards != null)
                    rewardCallback(receive.rewards);
            },
            error
        );
    }
}
