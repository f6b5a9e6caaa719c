using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Fills the cave monster screen from SmallGameProxy's info when it opens, asks the server for
/// fresh info, and refills it on every update_cave_monster_info.
/// </summary>
public class SmallGameMediator : GKContentMediator
{
	public new const string NAME = "SmallGameMediator";

	public SmallGameMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	SmallGame SmallGame
	{
		get { return m_viewComponent as SmallGame; }
	}

	protected override void OnCreate(object data)
	{
		UpdateInfo(null);
		SmallGame.GetMonsterInfo();
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, Action<INotification>> interest = new Dictionary<string, Action<INotification>>();
		interest.Add("update_cave_monster_info", UpdateInfo);
		return interest;
	}

	void UpdateInfo(INotification notification)
	{
		CaveMonsterInfo info = SmallGameProxy.Instance.CaveInfo;
		if (SmallGame != null && info.api != null)
		{
			SmallGame.InitData(info);
		}
	}
}
