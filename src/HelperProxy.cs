using System.Collections.Generic;
using SELSAVIO.MVC;
using GKClient;

/// <summary>
/// The worker bar: the city's busy workers by kind (building, research, training, …).
/// </summary>
public class HelperProxy : Proxy
{
	public new const string NAME = "HelperProxy";

	public Dictionary<HelperConstants, List<Worker>> workerBar = new Dictionary<HelperConstants, List<Worker>>();

	public HelperProxy() : base(NAME) {}

	public static HelperProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as HelperProxy; }
	}

	/// <summary>Rebuilds the bar from the city's workers and tells the chrome.</summary>
	public void UpdateWorkerBarTable()
	{
		workerBar.Clear();
		foreach (Worker w in CityProxy.Instance.City.workers) {
			HelperConstants kind = (HelperConstants)w.type;
			if (!workerBar.ContainsKey(kind)) {
				workerBar[kind] = new List<Worker>();
			}
			workerBar[kind].Add(w);
		}
		SendNotification(new DefaultNotication("update_worker_bar_table"));
	}
}
