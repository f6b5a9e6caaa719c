/*
 * Moves from loading into the main game. It registers the in-game notification commands and four
 * game proxies, marks LoadingStep as LOADING_OK and loads the "Main" scene additively. It then
 * fires the job-info request and starts the data loading chain by sending "gdsItemNotification".
 */
using UnityEngine;
using SELSAVIO.MVC;
using UnityEngine.SceneManagement;

/// <summary>
/// Startup command, after zone connect success , execute
/// Create Game proxy
/// </summary>
public class MainGameCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);
		// Commands and proxies are registered before the scene load, so "main_scene_loaded" and
		// the other in-game names already have handlers when Main starts sending them.
		AddGameCommand();
		AddGameProxy();
		// Update Current Loading step
		StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_OK;
		// Additive keeps the current scene loaded alongside Main. Unity completes LoadScene on a
		// later frame, so InitOtherCommand runs before Main is ready.
		SceneManager.LoadScene("Main", LoadSceneMode.Additive);
		InitOtherCommand();
	}

	private void AddGameCommand() {
		Facade.RegisterCommand("main_scene_loaded", typeof(MainSceneLoadedCommand));
		Facade.RegisterCommand("cityCommand", typeof(CityCommand));
		Facade.RegisterCommand("mapCommand", typeof(MapCommand));
		Facade.RegisterCommand("check_upgrade_command", typeof(CheckUpgradeCommand)); 
		// Four names map to CheckUpgradeCommand, so it runs for each of them.
		Facade.RegisterCommand("worker_start", typeof(CheckUpgradeCommand)); 
		Facade.RegisterCommand("UpdateBuildingNotication", typeof(CheckUpgradeCommand));
		Facade.RegisterCommand("resource_change", typeof(CheckUpgradeCommand));
		Facade.RegisterCommand(PushNoticeNotication.PUSH_NOTICE, typeof(CheckPushNoticeCommand));

		Facade.RegisterCommand("restart_game", typeof(RecoveryCommand));
		Facade.RegisterCommand("reconnect_game", typeof(RecoveryCommand));

		Facade.RegisterCommand("playRewardsEffect", typeof(CollectRewardsEffectCommand));
		Facade.RegisterCommand("start_join_alliance_fte", typeof(JoinAllianceFTECommand));
		Facade.RegisterCommand("goto_smallgame_position_fte", typeof(SmallGameFTECommand));
	}

	private void AddGameProxy() {
		Facade.RegisterProxy (new PrefabManager());
		Facade.RegisterProxy (new GKFrameManager());
		Facade.RegisterProxy (new HeartBeatProxy());
		Facade.RegisterProxy (new HelperProxy());
	}

	private void InitOtherCommand(){
		// The completion callback is empty, so the job-info request is not awaited and the item
		// loading chain starts at once.
		NetProxy.Instance.InitJobInfo(delegate() {
		});
		SendNotification(new DefaultNotication ("gdsItemNotification"));
	}
}
