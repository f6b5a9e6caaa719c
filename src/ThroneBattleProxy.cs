using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Asks the server for the throne battle's state.
/// </summary>
public class ThroneBattleProxy : Proxy
{
	public new const string NAME = "ThroneBattleProxy";
	public const int THRONE_INFO = 16200;

	public ThroneBattleProxy() : base(NAME) {}

	public static ThroneBattleProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ThroneBattleProxy; }
	}

	/// <summary>Asks the server for the throne's state, then calls back.</summary>
	public void GetThroneInfo(Action callback)
	{
		GKNet.Instance.Send<GKServer.ServerResponseVO>(NetAPI.GAME_SERVER, THRONE_INFO, new Dictionary<string, object>(), delegate(GKServer.ServerResponseVO receive) {
			if (callback != null) callback();
		});
	}
}
