using SELSAVIO.MVC;

/// <summary>
/// Registers the start-up chain, which runs once the game server has the player: game data, then
/// the main game and its steps, each sending the next name, to InitPurchaseCommand, which removes
/// these names again. A step with no work of its own is registered to the command that follows it.
/// </summary>
public class AfterNetConnectCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		Facade.RegisterCommand("loadGDSNotification", typeof(LoadGDSCommand));
		Facade.RegisterCommand("initBuildingNotification", typeof(InitBuildingCommand));
		Facade.RegisterCommand("mainGameNotification", typeof(MainGameCommand));
		Facade.RegisterCommand("gdsItemNotification", typeof(PlayerItemCommand));
		Facade.RegisterCommand("playerItemNotification", typeof(PlayerItemCommand));
		Facade.RegisterCommand("gdsBuffNotification", typeof(PlayerBuffCommand));
		Facade.RegisterCommand("playerBuffNotification", typeof(PlayerBuffCommand));
		Facade.RegisterCommand("initStoreNotification", typeof(InitStoreCommand));
		Facade.RegisterCommand("gdsSkillNotification", typeof(GdsSkillCommand));
		Facade.RegisterCommand("playerSkillNotification", typeof(PlayerSkillCommand));
		Facade.RegisterCommand("gdsAllianceResearchNotification", typeof(InitResearchCommand));
		Facade.RegisterCommand("gdsResearchNotification", typeof(InitResearchCommand));
		Facade.RegisterCommand("initResearchNotification", typeof(InitResearchCommand));
		Facade.RegisterCommand("initHospitalNotification", typeof(InitTaskCommand));
		Facade.RegisterCommand("initTaskNotification", typeof(InitTaskCommand));
		Facade.RegisterCommand("initAllianceTaskNotification", typeof(InitVipTaskCommand));
		Facade.RegisterCommand("initPersonalTaskNotification", typeof(InitVipTaskCommand));
		Facade.RegisterCommand("initVipTaskNotification", typeof(InitVipTaskCommand));
		Facade.RegisterCommand("initIapListNotification", typeof(InitIapListCommand));
		Facade.RegisterCommand("gdsPurchaseNotification", typeof(InitPurchaseCommand));
	}
}

/// <summary>Marks the tables the server holds newer, loads them all, then the buildings step.</summary>
public class LoadGDSCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		StartUpProxy.Instance.LoadingStep = LoadingStep.LOADING_GDS;
		VersionSystem.Instance.CheckServerVersion(delegate() {
			GDSManager.Instance.Load(delegate() {
				SendNotification(new DefaultNotication("initBuildingNotification"));
			});
		});
	}
}

/// <summary>The buildings come with the city; this step only reports its progress.</summary>
public class InitBuildingCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		StartUpProxy.Instance.LoadingStep = LoadingStep.INIT_BUILDING_INFO;
		SendNotification(new DefaultNotication("mainGameNotification"));
	}
}

/// <summary>Seeds the skill tree from the skill tables, then the player's skills.</summary>
public class GdsSkillCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		GKLog.Printf("----GdsSkillCommand----");
		SkillProxy.Instance.SeedGdsSkills();
		SendNotification(new DefaultNotication("playerSkillNotification"));
	}
}

/// <summary>Asks for the purchase packs on offer, then starts purchasing.</summary>
public class InitIapListCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		GKLog.Printf("----InitIapListCommand----");
		PaymentProxy.Instance.RequestIapList(null);
		SendNotification(new DefaultNotication("gdsPurchaseNotification"));
	}
}
