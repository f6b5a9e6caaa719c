/*
 * Fetches alliance war history keyed by his_id and hands the raw reply to the caller without
 * storing it anywhere.
 */
using System;
using System.Collections.Generic;
using GK.Net;
using GKServer;

public partial class NetProxy
{
    public void GetAllianceWarHistoryList(long his_id, Action<AllianceWarHistoryListVO> callBack)
    {
        Dictionary<string, object> postData = new Dictionary<string, object>();
        postData["his_id"] = his_id;
        // less_than is fixed at 1 for every call, so his_id is the only value that varies between
        // requests.
        postData["less_than"] = 1;

        GKNet.Instance.Send<AllianceWarHistoryListVO>(
            NetAPI.GAME_SERVER,
            NetAPI.ALLIANCE_WAR_HISTORY_LIST,
            postData,
            delegate (AllianceWarHistoryListVO receive) {
                if (callBack != null)
                {
                    callBack(receive);
                }
            }
        );
    }
}
