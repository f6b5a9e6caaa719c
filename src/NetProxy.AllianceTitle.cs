/*
 * Appoints or removes an alliance title for a member, identified by player id. On success, each
 * request seeds the returned title list into the current alliance, shows a success toaster and
 * sends "update_alliance_titles" so views can redraw.
 */
using System.Collections.Generic;
using GK.Net;
using SELSAVIO.I18N;
using GKServer;

public partial class NetProxy
{
    /** 联盟指派头衔 */
	public void AppointAllianceTitle (long pid, int title)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		
		postData["title"] = title;
		postData["target_id"] = pid;
		
		GKNet.Instance.Send<AllianceTitlesVO> (
			NetAPI.GAME_SERVER,
			NetAPI.ALLIANCE_APPOINT_TITLE,
			postData,
			delegate (AllianceTitlesVO receive) {
				AllianceProxy.Instance.alliance.SeedTitleList (receive.title_list);

				// The toaster and the notification happen only on success, because neither request
				// passes a failure handler to Send.
				ToasterProxy.Instance.ShowToaster(I18n.T("toaster.appoint.success"), "common_tanhao");

				this.SendNotification(new DefaultNotication("update_alliance_titles"));
			}
		);
	}
    
    /** 联盟撤销头衔 */
	public void CancelAllianceTitle (long pid)
	{
		Dictionary<string, object> postData = new Dictionary<string, object>();
		
		// Removal posts only target_id, with no title field.
		postData["target_id"] = pid;
		
		GKNet.Instance.Send<AllianceTitlesVO> (
			NetAPI.GAME_SERVER,
			NetAPI.ALLIANCE_CANCEL_TITLE,
			postData,
			delegate (AllianceTitlesVO receive) {
				AllianceProxy.Instance.alliance.SeedTitleList (receive.title_list);

				ToasterProxy.Instance.ShowToaster(I18n.T("toaster.depose.success"), "common_tanhao");

				this.SendNotification(new DefaultNotication("update_alliance_titles"));
			}
		);
	}
}
