/*
 * Sends an alliance-creation request. On success it seeds the new alliance and the player's config
 * from the single reply, then runs the optional callback.
 */
using System;
using System.Collections.Generic;

using GKView;
using GKClient;
using GKServer;
using GK.Net;
using SELSAVIO.MVC;
public partial class NetProxy : Proxy
{

	/** 联盟创建 */
	public void OnCreateAlliance(string name,string tag,string lang,string badge,Action callBack)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		
		postData["name"] = name;
		postData["tag"] = tag;
		postData["lang"] = lang;
		// The badge argument is sent under the key "icon", while name, tag and lang keep their own
		// key names.
		postData["icon"] = badge;
        GKNet.Instance.Send<CreateAllianceInfoVO> (
			NetAPI.GAME_SERVER,
			NetAPI.ALLIANCE_CREATE,
			postData,
			delegate(CreateAllianceInfoVO receive) {

                AllianceProxy.Instance.SeedAllianceVO(receive.alliance, null, 0, 0);

                PlayerProxy.Instance.SeedConfig(receive.player_config);

        if (callBack != null) {
					callBack ();
				}

			}
		);
	}


}
