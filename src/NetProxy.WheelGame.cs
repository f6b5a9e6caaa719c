/*
 * Reads the fortune wheel, spins it and re-activates its second jackpot. For spin and jackpot
 * replies, any items are applied first and then any resources. Every reply is passed whole to a
 * non-null callback.
 */
using System.Collections.Generic;
using System;
using GK.Net;
using GKServer;
using GKClient;
using UnityEngine;

public partial class NetProxy
{
    /** 获取Wheel of fortune信息 */
    public void getWheelGameInfo(Action<WheelGameInfoVO> callback)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        GKNet.Instance.Send<WheelGameInfoVO>(
            NetAPI.GAME_SERVER,
            NetAPI.WHEEL_GET_INFO,
            postData,
            delegate (WheelGameInfoVO receive) {
                if (callback != null)
                {
                    callback(receive);
                }
            }
        );
    }

    /** 转动Wheel of fortune */
    public void playWheelGame(Action<PlayWheelGameVO> callback, Action error)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        // A failed spin calls error, whereas the info and jackpot requests pass no failure
        // handler.
        GKNet.Instance.Send1<PlayWheelGameVO>(
            NetAPI.GAME_SERVER,
            NetAPI.WHEEL_PLAY_GAME,
            postData,
            delegate (PlayWheelGameVO receive) {

                // Items are applied before the callback, so the callback runs after the inventory
                // change.
                if (receive.item != null)
                {
                    ItemProxy.Instance.ChangePlayerItems(receive.item);
                }

                if (receive.player_resource != null)
                {
                    // Resources are passed to delaySeedResource as a coroutine started on MainGame
                    // with 3f as its delay argument, instead of being seeded at once as in the
                    // jackpot call.
                    MainGame.Instance.StartCoroutine(PlayerProxy.Instance.delaySeedResource(receive.player_resource, 3f));
                }

                if (callback != null)
                {
                    callback(receive);
                }
            },
            error
        );
    }

    /** 再次激活昆仑玉神秘大奖 */
    public void activeWheelGame2ndJackpot(Action<ActiveWheelGame2ndJackpotVO> callback)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        GKNet.Instance.Send<ActiveWheelGame2ndJackpotVO>(
            NetAPI.GAME_SERVER,
            NetAPI.WHEEL_ACTIVE_2ND_JACKPOT,
            postData,
            delegate (ActiveWheelGame2ndJackpotVO receive) {

                if (receive.item != null)
                {
                    ItemProxy.Instance.ChangePlayerItems(receive.item);
                }

                if (receive.player_resource != null)
                {
                    // Here resources are seeded immediately, before the callback runs.
                    PlayerProxy.Instance.SeedResource(receive.player_resource);
                }

                if (callback != null)
                {
                    callback(receive);
                }
            }
        );
    }
}
