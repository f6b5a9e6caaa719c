/*
 * Reads the alliance leader's position and a recommended map position into AllianceProxy, and
 * fetches the map positions of alliance members for the caller.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GK.Net;
using SELSAVIO.MVC;
using GKServer;
using GKClient;

public partial class NetProxy : Proxy {

	/** 获取联盟会长的位置 */
	public void OnGetAllianceLeaderPos(Action callBack) {
		GKNet.Instance.Send <ReceiveAllianceLeaderPOS>(
			NetAPI.GAME_SERVER,
			NetAPI.ALLIANCE_LEADER_POS, 
			new Dictionary<string, object>(), 
			delegate(ReceiveAllianceLeaderPOS receive) {

			PlayerProxy.Instance.SeedConfig(receive.player_config);

			// Coordinates arrive as untyped dictionary values and are converted with
			// Convert.ToInt32.
			AllianceProxy.Instance.LeaderX = Convert.ToInt32( receive.leader_pos["x"]);
			AllianceProxy.Instance.LeaderY = Convert.ToInt32( receive.leader_pos["y"]);
			AllianceProxy.Instance.RecommendX = Convert.ToInt32( receive.recommend_pos["x"]);
			AllianceProxy.Instance.RecommendY = Convert.ToInt32( receive.recommend_pos["y"]);

			// Only is_leader == 1 counts as leader; 0 or any other value gives false.
			AllianceProxy.Instance.isLeader = receive.is_leader == 1;

				if(callBack != null)
					callBack();
			}
		);
	}

	//联盟队长列表中，选中队长后，可以显示队长在地图上的所有联盟成员
	public void GetAllianceMemberListMapPos(Action<List<AllianceMemberMapPosVO>, List<ApiMapViewPoint>> callBack) {

		// The request is sent only when kid equals CurrentKid; otherwise nothing is sent and
		// callBack is never called.
		if(GKGameVO.kid == GKGameVO.CurrentKid) {
			//如果不写参数，表示要获取本地的联盟成员列表
			GKNet.Instance.Send <AllianceMemberListMapPosVO>(
				NetAPI.GAME_SERVER,
				NetAPI.ALLIANCE_MEMBER_MAP_POS, 
				new Dictionary <string, object> (), 
				delegate(AllianceMemberListMapPosVO receive) {

					if(callBack != null)
						callBack(receive.member_pos_list, receive.merchant_xys);
				}
			);
		}
	}
}
