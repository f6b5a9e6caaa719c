using GKClient;
using SELSAVIO.I18N;
using SELSAVIO.MVC;

/// <summary>
/// Handles network errors, server maintenance and a login ban. While loading (Settings.InitDone
/// false) the loading screen's alert is used, in the game the game's alert.
/// </summary>
public class NetRTSCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		NetErrorNotication noti = notification as NetErrorNotication;
		if (notification.Name != NetErrorNotication.NAME)
		{
			// Maintenance and ban end the session.
			NetRTS.HandleLoadingSvrCode(0, "alert." + notification.Name);
			return;
		}
		// A loading alert (alertInfo) is for the loading screen, which listens to this name itself.
		if (noti == null || noti.alertInfo != null)
			return;
		if (Settings.InitDone)
			GKAlert.Show(I18n.T("net.error.connect"), I18n.T("common.warning"), ALERT_LEVEL.ERROR, 2, I18n.T("common.try.again"), delegate() {
				SendNotification(new DefaultNotication("reconnect_game"));
			});
		else
			NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), 2, I18n.T("common.try.again"), NetRTS.RestartGame);
	}
}
