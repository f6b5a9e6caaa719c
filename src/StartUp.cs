using UnityEngine;
using SELSAVIO.MVC;

/// <summary>
/// The Loading scene's entry point: starts the start-up command chain once.
/// </summary>
public class StartUp : MonoBehaviour
{
	public static StartUp instance;

	void Awake()
	{
		instance = this;
	}

	void Start()
	{
		Facade.Instance.RegisterCommand("startUpNotification", typeof(StartUpCommand));
		Facade.Instance.SendNotification(new DefaultNotication("startUpNotification"));
	}

	void OnDestroy()
	{
		if (instance == this) {
			instance = null;
		}
	}
}
