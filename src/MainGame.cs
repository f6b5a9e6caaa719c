using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;
using GKClient;
using GKServer;

/// <summary>
/// The Main scene's root: the city, the world map, the screen chrome and the cloud that covers a switch
/// between city and map (MainGameMediator). Once the scene is up it sends main_scene_loaded;
/// MainSceneLoadedCommand then invokes the post-load steps below by name.
/// </summary>
[Register(typeof(MainGameMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class MainGame : MonoBehaviour
{
	// API ids of the post-load requests that no NetProxy method makes.
	public const int TIP_LIST = 16100;
	public const int MESSAGE_MAX_ID = 16101;
	public const int BLOCK_LIST = 16102;
	public const int INIT_CHAT = 16103;
	public const int VIP_CONFIG = 16104;
	public const int ACCOUNT_SIGNIN = 16105;
	public const int VIEW_POINTS = 16106;
	public const int LOGIN_CHEST_LIST = 16107;
	public const int EVENTS = 16108;
	public const int NOTIFICATIONS_SETTINGS = 16109;
	public const int ALLIANCE_WAR = 16110;
	public const int EQUIPMENT_LIST = 16111;
	public const int ALLIANCE_RESEARCH = 16112;
	public const int PEDDLER_ITEMS = 16113;

	public static MainGame Instance;

	public MainGameCity city;
	public MainGameMap map;
	public MainGameChrome chrome;
	public Cloud cloud;

	void Awake()
	{
		Instance = this;
	}

	/// <summary>The game is entered: from now on errors show the game's alerts, not the loading screen's.</summary>
	void Start()
	{
		Settings.InitDone = true;
		Facade.Instance.SendNotification(new DefaultNotication("main_scene_loaded"));
	}

	void OnDestroy()
	{
		if (Instance == this) {
			Instance = null;
		}
	}

	/// <summary>Leaves the city for the world map and frees what the city held.</summary>
	public void SwitchToMapClearMem()
	{
		city.gameObject.SetActive(false);
		map.gameObject.SetActive(true);
		GC.Collect();
	}

	/// <summary>A request whose reply the named proxy keeps as its data.</summary>
	private void Request(int api, string proxyName)
	{
		GKNet.Instance.Send<ServerResponseVO>(NetAPI.GAME_SERVER, api, new Dictionary<string, object>(), delegate(ServerResponseVO receive) {
			Facade.Instance.RetrieveProxy(proxyName).Data = receive;
		});
	}

	private void Notify(string name)
	{
		Facade.Instance.SendNotification(new DefaultNotication(name));
	}

	void MainSceneLoadedCommandReceiveServerBroadCast() { NetProxy.Instance.ReceiveServerBroadCast(NetAPI.GAME_SERVER); }

	void MainSceneLoadedCommandOnIapList() { PaymentProxy.Instance.RequestIapList(null); }

	void MainSceneLoadedCommandGetTipList() { Request(TIP_LIST, AllianceTipProxy.NAME); }

	void MainSceneLoadedCommandInitMessageMaxId() { Request(MESSAGE_MAX_ID, MessageProxy.NAME); }

	void MainSceneLoadedCommandBlockList() { Request(BLOCK_LIST, BlockListProxy.NAME); }

	void MainSceneLoadedCommandInitChat() { Request(INIT_CHAT, ChatProxy.NAME); }

	void MainSceneLoadedCommandInitVIPConfig() { Request(VIP_CONFIG, VIPProxy.NAME); }

	void MainSceneLoadedCommandAccountSignin() { Request(ACCOUNT_SIGNIN, AccountProxy.NAME); }

	void MainSceneLoadedCommandINIT_PLAYER_STATUS() { Notify("init_player_status"); }

	void MainSceneLoadedCommandInitViewpoints()
	{
		GKNet.Instance.Send<FindGPSListVO>(NetAPI.GAME_SERVER, VIEW_POINTS, new Dictionary<string, object>(), delegate(FindGPSListVO receive) {
			if (receive.views != null) MapFogProxy.Instance.SeedViewPoints(receive.views, true);
		});
	}

	void MainSceneLoadedCommandGetServerGift() { NetProxy.Instance.GetPlayerEvaGift(); }

	void MainSceneLoadedCommandGetLoginChestList() { Request(LOGIN_CHEST_LIST, ActivityLoginProxy.NAME); }

	void MainSceneLoadedCommandGetEvents() { Request(EVENTS, ActivityProxy.NAME); }

	void MainSceneLoadedCommandNotificationsSettings() { Request(NOTIFICATIONS_SETTINGS, PushNotificationProxy.NAME); }

	void MainSceneLoadedCommandCaveMonsterInfo() { SmallGameProxy.Instance.GetMonsterInfo(null, null); }

	void MainSceneLoadedCommandUPDATE_TASK_LIST() { Notify("update_task_list"); }

	void MainSceneLoadedCommandRESOURCE_CHANGE() { Notify("resource_change"); }

	void MainSceneLoadedCommandUpdateAllianceWar() { Request(ALLIANCE_WAR, AllianceProxy.NAME); }

	void MainSceneLoadedCommandOnEquipmentList() { Request(EQUIPMENT_LIST, EquipProxy.NAME); }

	void MainSceneLoadedCommandAllianceResearch() { Request(ALLIANCE_RESEARCH, AllianceResearchProxy.NAME); }

	void MainSceneLoadedCommandUPDATE_CITY_DEFENSE() { Notify("update_city_defense"); }

	void MainSceneLoadedCommandBUFF_ITEM_CHANGE() { Notify("buff_item_change"); }

	void MainSceneLoadedCommandUpdateWorkerBarTable() { HelperProxy.Instance.UpdateWorkerBarTable(); }

	void MainSceneLoadedCommandGetAllianceBuildings()
	{
		NetProxy.Instance.GetAllianceBuildingInfo(new int[] {
			(int)AllianceBuildingType.CITY, (int)AllianceBuildingType.FLAG,
			(int)AllianceBuildingType.TOWER, (int)AllianceBuildingType.RESOOURCE_SITE });
	}

	void MainSceneLoadedCommandGetPeddlerItems()
	{
		GKNet.Instance.Send<ReceiveMerchantItemListVO>(NetAPI.GAME_SERVER, PEDDLER_ITEMS, new Dictionary<string, object>(), delegate(ReceiveMerchantItemListVO receive) {
			MapMerchantProxy.Instance.SeedMerchantItems(receive.merchant_saled_list, false);
		});
	}

	/// <summary>The merchant in the player's own city: a merchant with a negative obj_id.</summary>
	void MainSceneLoadedCommandGetMerchantItemListInCity()
	{
		NetProxy.Instance.OnGetMerchantItemList(new MapCellVO { merchant = new MapMerchantVO() }, delegate() {}, null, true);
	}
}

/// <summary>The player's city view.</summary>
public class MainGameCity : MonoBehaviour
{
	/// <summary>Invoked after the post-load requests: the push notice for resources to collect.</summary>
	public void DelayAddCollectResourceNotification()
	{
		Facade.Instance.SendNotification(new PushNoticeNotication());
	}
}

/// <summary>The world map view.</summary>
public class MainGameMap : MonoBehaviour
{
}
