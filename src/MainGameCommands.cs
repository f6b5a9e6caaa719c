using SELSAVIO.MVC;

/// <summary>
/// Leaves the map for the city, as MapCommand does the other way: from the map the city shows
/// after the cloud has covered it.
/// </summary>
public class CityCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		if (MainGame.Instance.map.gameObject.activeInHierarchy)
			SendNotification(new CloudNotication("hideMapNotification", delegate() {
				SendNotification(new DefaultNotication("showCityNotification"));
			}));
		else
			SendNotification(new DefaultNotication("showCityNotification"));
		CircleMenuProxy.Instance.HideMenu();
		SoundManager.Instance.StopSound("mx_map");
		SoundManager.Instance.PlaySound("mx_city", "bgm", 0, true);
	}
}

// The commands below answer notifications whose work (building upgrade marks, push notices,
// the alliance and cave monster tutorials) lies in parts of the game the project does not hold.
public class CheckUpgradeCommand : SimpleCommand {}
public class CheckPushNoticeCommand : SimpleCommand {}
public class JoinAllianceFTECommand : SimpleCommand {}
public class SmallGameFTECommand : SimpleCommand {}
