using SELSAVIO.MVC;
using System;

public class StartUpProxy:Proxy {

	public const string NAME="StartUpProxy";
	private float count =0;
	private LoadingStep step;
	
	/// <summary>
	/// Each step adds an equal share of 100, e.g. 3 enum values give 33.33, reported as 33, 67, 100
	/// after rounding. count is never reset, so more sets than enum values go past 100.
	/// </summary>
	private float stepCount = 100f/Enum.GetValues(typeof(LoadingStep)).Length;

	public StartUpProxy() : base(NAME) {

	}

	public LoadingStep LoadingStep{
		get{
			return step;
		}
		set{
			step = value;
			ProcessStep();
		}
	}

	private void ProcessStep(){
		SendNotification(new LoadingNotication(Convert.ToInt32(count+=stepCount),step.ToString().ToLower()));
	}
	
	public static StartUpProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as StartUpProxy;	}
	}
}
