using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// The player's missions and timed task lists: nothing in the project shows them, so they are not kept.
/// </summary>
public class TaskProxy : Proxy
{
	public new const string NAME = "TaskProxy";

	public TaskProxy() : base(NAME) {}

	public static TaskProxy Instance {
		get { return Facade.Instance.RetrieveProxy(NAME) as TaskProxy; }
	}

	public void initPlayerTasks(List<object> missions) { }

	public void initPlayerTimeTasks(List<object> list, List<object> gdsList, int type) { }

	public void updateTimeTaskRefreshTime(int refresh, int type) { }
}
