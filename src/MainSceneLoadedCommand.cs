/*
 * Runs the main game's startup once its scene has loaded. It sends "StartFTE" and lets the
 * platform layer react to entering the scene. It then schedules 26 MainGame methods and one city
 * method by name with Unity's Invoke, spaced 0.123 seconds apart, so the work spreads over several
 * seconds instead of landing in one frame. When PlayerProxy reports FTEComplete, it also fetches
 * throne info and then broadcasts "throne_state_change".
 */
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

		// offset += interval yields the new offset, so the first call fires at 0.123 s, the second
		// at 0.246 s, and the 27th (the city call) at 27 × 0.123 = 3.321 s. Invoke finds methods
		// by name at run time, so a renamed target must be renamed in its string here. Inserting a
		// line shifts every later call by 0.123 s.
		float offset = 0;
		float interval = 0.123f;
		MainGame.Instance.Invoke("MainSceneLoadedCommandReceiveServerBroadCast", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandOnIapList", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetTipList", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitMessageMaxId", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandBlockList", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitChat", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitVIPConfig", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandAccountSignin", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandINIT_PLAYER_STATUS", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandInitViewpoints", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetServerGift", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetLoginChestList", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetEvents", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandNotificationsSettings", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandCaveMonsterInfo", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_TASK_LIST", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandRESOURCE_CHANGE", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateAllianceWar", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandOnEquipmentList", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandAllianceResearch", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandUPDATE_CITY_DEFENSE", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandBUFF_ITEM_CHANGE", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandUpdateWorkerBarTable", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetAllianceBuildings", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetPeddlerItems", offset += interval);
		MainGame.Instance.Invoke("MainSceneLoadedCommandGetMerchantItemListInCity", offset += interval);
		// The only call aimed at the city component rather than MainGame, and the last one
		// scheduled.
		MainGame.Instance.city.Invoke("DelayAddCollectResourceNotification", offset += interval);

		// "throne_state_change" is sent from the callback, so it waits for the throne info reply.
		if (PlayerProxy.Instance.FTEComplete) {
			ThroneBattleProxy.Instance.GetThroneInfo(delegate() {
				SendNotification(new DefaultNotication("throne_state_change"));
			});
		}
	}

}
