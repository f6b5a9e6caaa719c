using GKClient;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO.Net.ServerPacket;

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
			// Maintenance and ban end the session; a reason sent along replaces the default key.
			string reason = noti != null && noti.data is string ? (string)noti.data : "alert." + notification.Name;
			NetRTS.HandleLoadingSvrCode(0, reason);
			return;
		}
		// A loading alert (alertInfo) is for the loading screen, which listens to this name itself.
		if (noti == null || noti.alertInfo != null)
			return;
		Error error = noti.data as Error;
		if (error != null && Settings.InitDone)
			NetRTS.HandleSvrCode(error.error_no, error.error_msg);
		else if (error != null)
			NetRTS.HandleLoadingSvrCode(error.error_no, error.error_msg);
		else if (Settings.InitDone)
			GKAlert.Show(I18n.T("net.error.connect"), I18n.T("common.warning"), ALERT_LEVEL.ERROR, 2, I18n.T("common.try.again"), delegate() {
				SendNotification(new DefaultNotication("reconnect_game"));
			});
		else
			NetRTS.ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), 2, I18n.T("common.try.again"), NetRTS.RestartGame);
	}
}
