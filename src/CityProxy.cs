using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The player's city: resources, workers, defense and the comments on its alliance.
/// </summary>
public class CityProxy : Proxy
{
	public new const string NAME = "CityProxy";

	private CityVO _city = new CityVO();
	// Server time up to which the hourly yields have been added.
	private int _yieldTime;
	private double[] _yieldParts = new double[7];

	public CityProxy() : base(NAME) {}

	public static CityProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as CityProxy; }
	}

	public CityVO City {
		get { return _city; }
	}

	/// <summary>Adds each resource's hourly yield for the seconds gone by and tells when an amount changed.</summary>
	public void CheckResources()
	{
		int now = Settings.ServerTime;
		int seconds = _yieldTime == 0 ? 0 : now - _yieldTime;
		_yieldTime = now;
		if (seconds <= 0)
			return;
		bool changed = false;
		foreach (KeyValuePair<ResourceConstants, long> kv in new List<KeyValuePair<ResourceConstants, long>>(_city.yields))
		{
			int i = (int)kv.Key;
			_yieldParts[i] += kv.Value * seconds / 3600.0;
			long whole = (long)_yieldParts[i];
			if (whole == 0)
				continue;
			_yieldParts[i] -= whole;
			long held;
			_city.resources.TryGetValue(kv.Key, out held);
			_city.resources[kv.Key] = held + whole;
			changed = true;
		}
		if (changed)
			SendNotification(new DefaultNotication("resource_change"));
	}

	/// <summary>Drops the workers whose time is up; a finished building asks for the upgrade check.</summary>
	public void CheckWorkers()
	{
		int now = Settings.ServerTime;
		List<Worker> done = _city.workers.FindAll(w => w.endTime > 0 && w.endTime <= now);
		foreach (Worker w in done)
			_city.workers.Remove(w);
		if (done.Exists(w => w.type == WorkerType.BUILDING))
			SendNotification(new DefaultNotication("UpdateBuildingNotication"));
	}

	/// <summary>Ends the burning when its time is up and tells that the defense changed.</summary>
	public void CheckDefense()
	{
		if (_city.burnEndTime != 0 && _city.burnEndTime <= Settings.ServerTime)
		{
			_city.burnEndTime = 0;
			SendNotification(new DefaultNotication("update_city_defense"));
		}
	}

	/// <summary>The city information of the sign-in: hourly yields by resource id, and when a burning ends.</summary>
	public void SeedCityInfo(ApiCityInfo info)
	{
		if (info == null)
			return;
		foreach (KeyValuePair<string, long> kv in info.yields ?? new Dictionary<string, long>())
			_city.yields[(ResourceConstants)int.Parse(kv.Key)] = kv.Value;
		_city.burnEndTime = info.burn_end_time;
	}

	public void SeedAllianceCommentList(ApiAllianceCommentVo list)
	{
		_city.allianceComments = list == null || list.comment_list == null ? new List<AllianceCommentVO>() : list.comment_list;
	}

	/// <summary>Replaces the held comment with the same number, or adds it.</summary>
	public void SeedAllianceComment(AllianceCommentVO comment)
	{
		if (comment == null)
			return;
		int i = _city.allianceComments.FindIndex(c => c.number == comment.number);
		if (i >= 0)
			_city.allianceComments[i] = comment;
		else
			_city.allianceComments.Add(comment);
	}
}
