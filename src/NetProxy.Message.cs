/*
 * Sets a read status on messages on the server. The reply is ignored, so no local state changes.
 */
using System.Collections.Generic;
using GK.Net;
using GKServer;

public partial class NetProxy
{
	public void ReadMessage(List<long> messageIds,List<long> types, long channel, int set_status)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		
		postData["message_list"] = messageIds;
		postData["channel"] = channel;
		postData["set_status"] = set_status;
		// The types list is sent under the key "group".
		postData["group"] = types;
		
		GKNet.Instance.Send<ServerResponseVO>(
			NetAPI.GAME_SERVER,
			NetAPI.READ_MESSAGE,
			postData,
			delegate(ServerResponseVO receive) {
				
			}
		);
	}
}
