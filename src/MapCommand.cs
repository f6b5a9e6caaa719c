/*
 * Switches to the world map for a map-search notification. If the city is active, it hides the
 * city and shows the map from the hide callback; otherwise it shows the map directly. In both
 * cases it hides the circle menu and swaps the city music for looping map music.
 */
using SELSAVIO.MVC;
using UnityEngine;

public class MapCommand : SimpleCommand
{
	override public void Execute(INotification notification)
	{
		base.Execute(notification);
		// The notification must be a SearchMapNotification; its coordinates, menu flag, source
		// flag and callback are forwarded unchanged to "showMapNotification".
		var noti = notification as SearchMapNotification;
		if(MainGame.Instance.city.gameObject.activeInHierarchy){
			SendNotification(new CloudNotication("hideCityNotification", delegate () {
				SendNotification(new SearchMapNotification("showMapNotification", noti.localX, noti.localY, noti.isShowMenu, noti.fromUI, noti.callback));
				// Memory cleanup for the map switch runs only on the path that had to hide the
				// city first.
				MainGame.Instance.SwitchToMapClearMem();
				}));
		}else{
			SendNotification(new SearchMapNotification("showMapNotification", noti.localX, noti.localY, noti.isShowMenu, noti.fromUI, noti.callback));
		}
		CircleMenuProxy.Instance.HideMenu();
		SoundManager.Instance.StopSound("mx_city");
		SoundManager.Instance.PlaySound("mx_map", "bgm", 0, true);
	}
}
