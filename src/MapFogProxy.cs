using System.Collections.Generic;
using GKClient;
using GKServer;
using SELSAVIO.MVC;

/// <summary>
/// The points that clear the map's fog. Troop points follow the marches; explore points and
/// other timed points end at their end time.
/// </summary>
public class MapFogProxy : Proxy
{
	public new const string NAME = "MapFogProxy";

	public class ViewPoint
	{
		public MapViewPointType type;
		public int x;
		public int y;
		/// <summary>Server time the point ends; 0 for none.</summary>
		public int endTime;
		/// <summary>The march worker of a troop point.</summary>
		public long workerId;
	}

	public List<ViewPoint> points = new List<ViewPoint>();

	public MapFogProxy() : base(NAME) {}

	public static MapFogProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as MapFogProxy; }
	}

	/// <summary>Adds the server's points; with clear they replace the held ones.</summary>
	public void SeedViewPoints(List<ApiMapViewPoint> views, bool clear)
	{
		if (clear)
			points.Clear();
		if (views != null)
			foreach (ApiMapViewPoint v in views)
				points.Add(new ViewPoint { type = (MapViewPointType)v.type, x = v.x, y = v.y, endTime = v.end_time });
		SendNotification(new DefaultNotication("update_map_fog"));
	}

	/// <summary>A marching troop sees around where it goes until it arrives.</summary>
	public void SeedViewPoint(Worker worker)
	{
		points.RemoveAll(p => p.type == MapViewPointType.TROOPS && p.workerId == worker.id);
		points.Add(new ViewPoint { type = MapViewPointType.TROOPS, x = worker.x, y = worker.y, endTime = worker.endTime, workerId = worker.id });
	}

	/// <summary>Drops the troop points whose march is over.</summary>
	public void UpdatePoint()
	{
		List<Worker> workers = CityProxy.Instance.City.workers;
		if (points.RemoveAll(p => p.type == MapViewPointType.TROOPS && !workers.Exists(w => w.id == p.workerId)) > 0)
			SendNotification(new DefaultNotication("update_map_fog"));
	}

	/// <summary>Drops the other points whose time is up.</summary>
	public void UpdateExplorePoint()
	{
		int now = Settings.ServerTime;
		if (points.RemoveAll(p => p.type != MapViewPointType.TROOPS && p.endTime > 0 && p.endTime <= now) > 0)
			SendNotification(new DefaultNotication("update_map_fog"));
	}
}
