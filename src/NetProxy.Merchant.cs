/*
 * Loads, refreshes and buys from a merchant's shop, storing loaded and refreshed items in
 * MapMerchantProxy. A purchase also applies reward items, config and resources, plays a reward fly
 * animation at the given position and shows a toaster. When a purchase fails, the server error is
 * handled and "update_merchant_data" is sent so views reload.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using GK.Net;
using SELSAVIO.MVC;
using SELSAVIO.I18N;
using GKServer;
using GKClient;

public partial class NetProxy : Proxy {

	/**  获取商人商店的商品数据 */
	public void OnGetMerchantItemList(MapCellVO vo, Action callBack, Action errorCallback, bool init = false, NetIndicatorVO indicator = null) {

		Dictionary<string, object> postData = new Dictionary<string, object>();

		//请求别人主城时，传别人主城的obj_id, 请求自己主城时，不传或传空
		if (vo != null) {
			postData ["monster_id"] = vo.obj_id;
		} else {
			// With no vo, monster_id is left out and the reply goes to the own city's merchant.
			vo = new MapCellVO { merchant = new MapMerchantVO() };
		}
		NetIndicatorManager.Instance.ShowIndicator(NetAPI.GET_MERCHANT_ITEM_LIST, indicator);
		GKNet.Instance.Send<ReceiveMerchantItemListVO>(
			NetAPI.GAME_SERVER,
			NetAPI.GET_MERCHANT_ITEM_LIST,
			postData,
			delegate(ReceiveMerchantItemListVO receive) {
				//将服务器中商人的信息保存到本地
				if(vo.merchant.obj_id < 0) {
					//商人状态
					vo.merchant.id = receive.merchant_status_in_city.gen_id;
					// This block runs only when the merchant's obj_id is negative. It copies
					// coc_id, status and the start and end times from merchant_status_in_city,
					// then seeds every merchant in the city from the same status.
					vo.merchant.coc_id = receive.merchant_status_in_city.coc_id;
					vo.merchant.status = (MapMerchantStatus)receive.merchant_status_in_city.status;
					vo.merchant.startTime = receive.merchant_status_in_city.start_time;
					vo.merchant.endTime = receive.merchant_status_in_city.end_time;

					//主城内所有商人的状态
					MapMerchantProxy.Instance.SeedMerchantVOInCity(receive.merchant_status_in_city);
				}

				// The merchant is seeded with the sold list on every successful reply. callBack is
				// called without a null check, so callers must pass one.
				MapMerchantProxy.Instance.SeedMerchant(vo.merchant, receive.merchant_saled_list);
				callBack();
			},
			delegate(ServerPacket.Error error) {
				// The server error is shown only when this is not an init load and the merchant's
				// obj_id is non-negative. errorCallback, if given, runs on every failure.
				if (!init && vo.merchant.obj_id >= 0) {
					NetRTS.HandleSvrCode (error.error_no, error.errStr);
				}
				if (errorCallback != null) {
					errorCallback ();
				}
			}
		);
	}

	/**  刷新商店商品列表 */
	public void OnRefreshMerchantItemList(long obj_id, Action callBack) {

		Dictionary<string, object> postData = new Dictionary<string, object>();

		//请求别的主城时，传obj_id
		postData["monster_id"] = obj_id;

		GKNet.Instance.Send<ReceiveMerchantItemListVO>(
			NetAPI.GAME_SERVER,
			NetAPI.GET_MERCHANT_ITEM_LIST,
			postData,
			delegate(ReceiveMerchantItemListVO receive) {
				// A refresh seeds only the item list, passing true, and leaves the merchant's own
				// state untouched. callBack is called without a null check, so callers must pass
				// one.
				MapMerchantProxy.Instance.SeedMerchantItems(receive.merchant_saled_list, true);
				callBack();
			}
		);
	}

	/** 与商人交易 */
	public void OnExchangeMerchantItem(long monsterId, int merchantItemId, int itemId, string itemName, int count, Vector3 position)
	{

		Dictionary<string, object> postData = new Dictionary<string, object>();

		//商人所在的monster_id
		postData["monster_id"] = monsterId;
		//商品在后台数据库的下标(必填)
		postData["merchant_item_id"] = merchantItemId;


		GKNet.Instance.Send<ReceiveExchangeMerchantItemVO>(
			NetAPI.GAME_SERVER,
			NetAPI.EXCHANGE_MERCHANT_ITEM,
			postData,
			delegate(ReceiveExchangeMerchantItemVO receive) {

				// Reward items, config and resources are applied before the shop list is refreshed
				// from the same reply.
				ItemProxy.Instance.ChangePlayerItems(receive.rewards.inventory);

				PlayerProxy.Instance.SeedConfig(receive.rewards.player_config);
				PlayerProxy.Instance.SeedResource(receive.rewards.player_resource);
				MapMerchantProxy.Instance.SeedMerchantItems(receive.merchant_saled_list, true);

				//飘物品motion动画
				this.SendNotification(new OpenRewardsEffectNotication(position, 
					new ApiReceiveRewardsVO { inventory = 
						new Dictionary<string, int> {{itemId.ToString(), count}}
					}, null
				));

				//Toaster提示
				Dictionary<string, object> tips = new Dictionary<string, object>();
				// The toaster text fills "itemname" and "count" from the caller's arguments, not
				// from the reply.
				tips.Add("itemname", itemName);
				tips.Add("count", count);
				ToasterProxy.Instance.ShowToaster(I18n.T("toaster.item.purchase.successfully", tips), "common_tanhao");
			},
			delegate(ServerPacket.Error error) {
				NetRTS.HandleSvrCode (error.error_no, error.errStr);
				
				//若报错刷新数据
				this.SendNotification(new DefaultNotication("update_merchant_data"));
			}
		);
	}
}
