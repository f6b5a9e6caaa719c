using GKClient;
using SELSAVIO.MVC;

/// <summary>
/// The world map. The march lines follow the city's march workers.
/// </summary>
public class MapProxy : Proxy
{
	public new const string NAME = "MapProxy";

	public MapProxy() : base(NAME) {}

	public static MapProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as MapProxy; }
	}

	/// <summary>While troops march, asks the map to move their lines on.</summary>
	public void UpdateMarchLines()
	{
		if (CityProxy.Instance.City.workers.Exists(w => w.type == WorkerType.MARCH))
			SendNotification(new DefaultNotication("update_march_lines"));
	}
}
