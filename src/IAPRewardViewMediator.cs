/*
 * Connects the purchase offer view to the MVC framework. On creation it casts the data to IapVO,
 * clears the view and then calls initData. Clearing first matters because initData appends gifts
 * to the existing rows. It subscribes to no notifications.
 */
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.MVC;

public class IAPRewardViewMediator : GKContentMediator
{
	public const string NAME = "IAPRewardViewMediator";

	public IAPRewardViewMediator(object viewComponent)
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
		GKClient.IapVO iapVO = (GKClient.IapVO)data;
		IAPRewardView.clearData();
		IAPRewardView.initData(iapVO);
	}

	public override IDictionary<string, System.Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, System.Action<INotification>> interest = new Dictionary<string, System.Action<INotification>>();
		return interest;
	}

	public IAPRewardView IAPRewardView
	{
		get { return ViewComponent as IAPRewardView; }
	}
}
