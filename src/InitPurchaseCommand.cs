/*
 * Initializes in-app purchasing through PaymentProxy, then dismantles the startup scaffolding. It
 * unregisters the proxy named "StartUpProxy" and the commands for every listed startup
 * notification name, so sending one of those names later no longer re-runs its loading step.
 */
using SELSAVIO.MVC;

public class InitPurchaseCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----InitPurchaseCommand----");

    // Purchasing is set up first, while the startup proxy and commands are still registered; the
    // teardown runs only after it.
    PaymentProxy.Instance.InitIAPForLogic();

		RemoveInitProxy();
		RemoveInitCommand();
	}

	private void RemoveInitProxy() {
		Facade.RemoveProxy("StartUpProxy");
	}

	private void RemoveInitCommand()
	{
		// Every notification name that the shown loading commands send to hand off to the next
		// step appears in this list. Examples are "gdsItemNotification", "gdsBuffNotification",
		// "initStoreNotification", "initHospitalNotification" and "initIapListNotification". A new
		// step added to the chain needs its name here too, or its command stays mapped after
		// startup.
		Facade.RemoveCommand("startUpNotification");

		Facade.RemoveCommand("loadGDSNotification");
		Facade.RemoveCommand("initBuildingNotification");
		Facade.RemoveCommand("gdsItemNotification");
		Facade.RemoveCommand("playerItemNotification");
		Facade.RemoveCommand("gdsBuffNotification");
		Facade.RemoveCommand("playerBuffNotification");

		Facade.RemoveCommand("initStoreNotification");
		Facade.RemoveCommand("gdsPurchaseNotification");

		Facade.RemoveCommand("initIapListNotification");

		Facade.RemoveCommand("gdsSkillNotification");
		Facade.RemoveCommand("playerSkillNotification");

		Facade.RemoveCommand("gdsResearchNotification");
		Facade.RemoveCommand("gdsAllianceResearchNotification");
		Facade.RemoveCommand("initResearchNotification");

		Facade.RemoveCommand("initHospitalNotification");

		Facade.RemoveCommand("initTaskNotification");
		Facade.RemoveCommand("initAllianceTaskNotification");
		Facade.RemoveCommand("initPersonalTaskNotification");
		Facade.RemoveCommand("initVipTaskNotification");

		Facade.RemoveCommand("mainGameNotification");
	}
}
