/*
 * Stores task data handed in by callers: missions are replaced wholesale, and the three per-type
 * dictionaries overwrite that type's entry. Instance asks Facade on every read and is null until
 * the proxy is registered.
 */
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's missions, and the timed task lists by type (3 = VIP) with their refresh times.
/// </summary>
public class TaskProxy : Proxy
{
	public new const string NAME = "TaskProxy";

	public List<object> missions = new List<object>();
	public Dictionary<int, List<object>> timeTasks = new Dictionary<int, List<object>>();
	public Dictionary<int, List<object>> timeTaskGds = new Dictionary<int, List<object>>();
	public Dictionary<int, int> timeTaskRefresh = new Dictionary<int, int>();

	public TaskProxy() : base(NAME) {}

	public static TaskProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as TaskProxy; }
	}

	public void initPlayerTasks(List<object> missions)
	{
		this.missions = missions ?? new List<object>();
	}

	public void initPlayerTimeTasks(List<object> list, List<object> gdsList, int type)
	{
		// Unlike missions, null lists are stored as given.
		timeTasks[type] = list;
		timeTaskGds[type] = gdsList;
	}

	public void updateTimeTaskRefreshTime(int refresh, int type)
	{
		timeTaskRefresh[type] = refresh;
	}
}
