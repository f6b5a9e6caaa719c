/*
 * Registers the game's data layer on the facade, constructing one new instance of each listed
 * proxy class. It adds no commands and sends no notifications. Its only effect is to make these
 * proxies available to the commands that follow, such as MainGameCommand and the loading commands
 * that seed PaymentProxy, ResearchProxy, TaskProxy and the rest.
 */
using SELSAVIO.MVC;

public class ModelCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		// StartUpProxy is registered first. MainGameCommand updates its LoadingStep, and
		// InitPurchaseCommand removes it by name once purchasing is initialized.
		Facade.RegisterProxy(new StartUpProxy());

		// SDKCommand looks this proxy up with RetrieveProxy("NetProxy") to connect after login, so
		// it must be registered before SDKCommand runs.
		Facade.RegisterProxy (new NetProxy());
		Facade.RegisterProxy (new GDSManager());
		Facade.RegisterProxy (new PlayerProxy());
		Facade.RegisterProxy (new CityProxy());
		Facade.RegisterProxy (new WorkerProxy());
		Facade.RegisterProxy (new ServerProxy());
		Facade.RegisterProxy(new SimpleTimerInvokeProxy());
		Facade.RegisterProxy(new BuildingProxy());
		Facade.RegisterProxy(new MapProxy());
		Facade.RegisterProxy(new ItemProxy());
		Facade.RegisterProxy(new StoreProxy());
		Facade.RegisterProxy(new BuffProxy());
		Facade.RegisterProxy(new BookmarkProxy());
		Facade.RegisterProxy(new HospitalProxy());
		Facade.RegisterProxy(new WatcherTowerProxy());
		Facade.RegisterProxy(new MonsterProxy());
		Facade.RegisterProxy(new QuickShopProxy());
		Facade.RegisterProxy(new TroopProxy());
		Facade.RegisterProxy(new MessageProxy());
		Facade.RegisterProxy(new SkillProxy());
		Facade.RegisterProxy(new ResearchProxy());
		Facade.RegisterProxy(new PropertyProxy());
		Facade.RegisterProxy(new MarchProxy());
		Facade.RegisterProxy(new AllianceProxy());
		Facade.RegisterProxy(new AllianceHelpProxy());
		Facade.RegisterProxy(new AllianceStoreProxy());
		Facade.RegisterProxy(new AllianceTipProxy());
		Facade.RegisterProxy(new ChatProxy());
		Facade.RegisterProxy(new SceneProxy());
		Facade.RegisterProxy(new TutorialProxy());
		Facade.RegisterProxy(new WishingTreeProxy());
		Facade.RegisterProxy(new TaskProxy());
		Facade.RegisterProxy(new ToasterProxy());
		Facade.RegisterProxy(new RankProxy());
		Facade.RegisterProxy(new SocketProxy());
		Facade.RegisterProxy(new VIPProxy());
		Facade.RegisterProxy(new BlockListProxy());
		Facade.RegisterProxy(new AssetBundleProxy());
		Facade.RegisterProxy(new PaymentProxy());
		Facade.RegisterProxy(new ActivityProxy());
		Facade.RegisterProxy(new AllianceGiftProxy());
		Facade.RegisterProxy(new PushNotificationProxy());
		Facade.RegisterProxy(new MapFogProxy());
		Facade.RegisterProxy(new AccountProxy());
		Facade.RegisterProxy(new CircleMenuProxy());
		Facade.RegisterProxy(new ActivityLoginProxy());
		Facade.RegisterProxy(new GameRewardsProxy());
		Facade.RegisterProxy(new KtProxy());
		Facade.RegisterProxy(new ThroneBattleProxy());
		Facade.RegisterProxy(new EquipProxy());
		Facade.RegisterProxy(new SevenDaysLoginProxy());
		Facade.RegisterProxy(new MapMerchantProxy());
		Facade.RegisterProxy(new BroadcastProxy());
		Facade.RegisterProxy(new SmallGameProxy());
		Facade.RegisterProxy(new EvaGiftProxy());
		Facade.RegisterProxy(new AllianceTerritoryProxy());
		// Every call constructs a fresh instance, so each run of this command builds a new set of
		// proxies; NetRTS.RestartGame removes all of them with RemoveAllProxy.
		Facade.RegisterProxy(new AllianceResearchProxy());
	}
}
