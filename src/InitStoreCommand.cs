using SELSAVIO.MVC;

/// <summary>
/// Seeds the store through StoreProxy, with no server request made here, then hands off to the next
/// startup step by sending "gdsSkillNotification".
/// </summary>
public class InitStoreCommand : SimpleCommand
{
	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{
		base.Execute(notification);

		GKLog.Printf("----InitStoreCommand----");

		StoreProxy.Instance.SeedStore();
		SendNotification( new DefaultNotication("gdsSkillNotification"));
	}
}
