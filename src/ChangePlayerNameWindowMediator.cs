/*
 * Connects the rename window to the MVC framework. On creation it casts the data to
 * GetAndUseItemData and hands it to the window's initData. It subscribes to no notifications.
 */
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

public class ChangePlayerNameWindowMediator : GKContentMediator
{
	public const string NAME = "ChangePlayerNameWindowMediator";

	public ChangePlayerNameWindowMediator(object viewComponent)
		: base(NAME, viewComponent)
	{
	}

	public override void OnRegister()
	{
		base.OnRegister();
	}

	public override void OnRemove()
	{
		base.OnRemove();
	}
	
	protected override void OnCreate(object data)
	{
		// Throws InvalidCastException if the window is opened with any other data type.
		GetAndUseItemData itemData = (GetAndUseItemData)data;
		ChangePlayerNameWindow.initData(itemData);
	}
	
	public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, System.Action<INotification>> interest = new Dictionary<string, System.Action<INotification>>();
		return interest;
	}

	public ChangePlayerNameWindow ChangePlayerNameWindow
	{
		// Null when the view component is not a ChangePlayerNameWindow.
		get { return ViewComponent as ChangePlayerNameWindow; }
	}
}
