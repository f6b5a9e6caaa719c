/*
 * Requests the player's active buffs with message 13090 and seeds BuffProxy from buff_list when
 * the reply arrives.
 */
using SELSAVIO.MVC;
using System.Collections.Generic;
using SELSAVIO.Net;
using GKServer;

public class PlayerBuffCommand : SimpleCommand
{
    /// <summary>
    /// Execute this Command
    /// </summary>
    /// <param name="notification">Notification.</param>
    public override void Execute(INotification notification)
    {

        base.Execute(notification);

        GKLog.Printf("----PlayerBuffCommand----");

        Dictionary<string, object> param = new Dictionary<string, object>();
        GKNet.Instance.Send<ReceiveInitBuffVO>(NetAPI.GAME_SERVER, 13090, param, delegate (ReceiveInitBuffVO receive) {
            BuffProxy.Instance.SeedPlayerBuffs(receive.buff_list);
        });
        // Sent right after the request and outside the callback, so the store step does not wait
        // for the buff reply.
        SendNotification(new DefaultNotication("initStoreNotification"));
    }
}
