using SELSAVIO.MVC;
using System;

public class StartUpProxy:Proxy {

	public const string NAME="StartUpProxy";
	private float progress =0;
	private LoadingStep step;
	
	/// <summary>
	/// Each step adds an equal share of 100, e.g. 3 enum values give 33.33, reported as 33, 67, 100
	/// after rounding. progress is never reset, so more sets than enum values go past 100.
	/// </summary>
	private float stepPercent = 100f/Enum.GetValues(typeof(LoadingStep)).Length;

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
		SendNotification(new LoadingNotication(Convert.ToInt32(progress+=stepPercent),step.ToString().ToLower()));
	}
	
	public static StartUpProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as StartUpProxy;	}
	}
}
