using System;
using System.Collections.Generic;
using SELSAVIO.MVC;

/// <summary>
/// Switches MainGame between the city and the world map: a hide notification plays the cloud, whose
/// callback leads to the switch, and then opens the cloud again; a show notification switches at once.
/// </summary>
public class MainGameMediator : Mediator
{
	public const string NAME = "MainGameMediator";

	public MainGameMediator(object viewComponent) : base(NAME, viewComponent)
	{
	}

	MainGame Game
	{
		get { return m_viewComponent as MainGame; }
	}

	public override IDictionary<string, Action<INotification>> ListNotificationInterests()
	{
		Dictionary<string, Action<INotification>> interest = new Dictionary<string, Action<INotification>>();
		interest.Add("hideCityNotification", OnHide);
		interest.Add("hideMapNotification", OnHide);
		interest.Add("showMapNotification", OnShowMap);
		interest.Add("showCityNotification", delegate(INotification notification) { Switch(true); });
		return interest;
	}

	void OnHide(INotification notification)
	{
		Action callback = ((CloudNotication)notification).callback;
		Game.cloud.Show(delegate() {
			callback();
			Game.cloud.Hide();
		});
	}

	void OnShowMap(INotification notification)
	{
		Switch(false);
		Action callback = ((SearchMapNotification)notification).callback;
		if (callback != null)
		{
			callback();
		}
	}

	void Switch(bool toCity)
	{
		Game.city.gameObject.SetActive(toCity);
		Game.map.gameObject.SetActive(!toCity);
	}
}
