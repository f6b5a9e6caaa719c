using UnityEngine;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using GKServer;
using SELSAVIO.I18N;
public class MainSceneLoadedCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		SendNotification(new DefaultNotication("StartFTE"));
		GKPlatform.Instance.EntranceSceneHandler();

		// Each call is 0.123 s after the previous one, spreading requests out; the first runs at
		// 0.123 s and the 27th at about 3.32 s.
		float offset = 0;
		float interval = 0.123f;
		// Invoke finds methods by name, so renaming one on MainGame silently skips that step.
		MainGame.Instance.Invoke("MainSceneLoadedCommandReceiveServerBroadCast", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandOnIapList", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetTipList", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitMessageMaxId", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandBlockList", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitChat", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitVIPConfig", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandAccountSignin", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandINIT_PLAYER_STATUS", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitViewpoints", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetServerGift", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetLoginChestList", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetEvents", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandNotificationsSettings", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandCaveMonsterInfo", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_TASK_LIST", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandRESOURCE_CHANGE", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateAllianceWar", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandOnEquipmentList", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandAllianceResearch", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_CITY_DEFENSE", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandBUFF_ITEM_CHANGE", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateWorkerBarTable", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetAllianceBuildings", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetPeddlerItems", (offset = offset + (interval)));
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetMerchantItemListInCity", (offset = offset + (interval)));
		MainGame.Instance.city.Invoke("DelayAddCollectResourceNotification", (offset = offset + (interval)));

		// Throne info is requested only once the tutorial is done.
		if (PlayerProxy.Instance.FTEComplete) {
			ThroneBattleProxy.Instance.GetThroneInfo(delegate() {
				SendNotification(new DefaultNotication("throne_state_change"));
			});
		}
	}

}
