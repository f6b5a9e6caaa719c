using System.Collections.Generic;
using GKClient;
using SELSAVIO.MVC;

/// <summary>
/// The player's running buffs, each with the server time it ends.
/// </summary>
public class BuffProxy : Proxy
{
	public new const string NAME = "BuffProxy";

	public class Buff
	{
		public int id;
		public int type;
		public int endTime;
	}

	public List<Buff> buffs = new List<Buff>();

	public BuffProxy() : base(NAME) {}

	public static BuffProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as BuffProxy; }
	}

	/// <summary>Replaces the buffs with rows of {"buff_id", "type", "end_time"}.</summary>
	public void SeedPlayerBuffs(List<object> buffs)
	{
		this.buffs.Clear();
		if (buffs == null)
			return;
		foreach (object row in buffs)
			this.buffs.Add(new Buff { id = RowReader.Int(row, "buff_id"), type = RowReader.Int(row, "type"), endTime = RowReader.Int(row, "end_time") });
	}

	/// <summary>Drops the buffs whose time is up and tells that the buffs changed.</summary>
	public void CheckWorkers()
	{
		int now = Settings.ServerTime;
		if (buffs.RemoveAll(b => b.endTime <= now) > 0)
			SendNotification(new DefaultNotication("buff_change"));
	}
}
