using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The throne battle's state, as the server last told it.
/// </summary>
public class ThroneBattleProxy : Proxy
{
	public new const string NAME = "ThroneBattleProxy";
	public const int THRONE_INFO = 16200;

	/// <summary>Reply of THRONE_INFO.</summary>
	public class ThroneInfoVO
	{
		public int status;
		public long king_id;
		public string king_name;
		public int end_time;
	}

	public ThroneInfoVO info;

	public ThroneBattleProxy() : base(NAME) {}

	public static ThroneBattleProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as ThroneBattleProxy; }
	}

	/// <summary>Asks the server for the throne's state, keeps it, then calls back.</summary>
	public void GetThroneInfo(Action callback)
	{
		GKNet.Instance.Send<ThroneInfoVO>(NetAPI.GAME_SERVER, THRONE_INFO, new Dictionary<string, object>(), delegate(ThroneInfoVO receive) {
			info = receive;
			if (callback != null) callback();
		});
	}
}
