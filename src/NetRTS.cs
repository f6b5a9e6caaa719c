/*
 * Static helpers that react to server error codes and reset or reconnect the game. HandleSvrCode
 * shows in-game alerts for a few known codes and a translated generic message otherwise.
 * HandleLoadingSvrCode sends its loading-time alerts through ShowLoadingAlert as a
 * NetErrorNotication. RestartGame reloads the Loading scene and tears down networking, sound,
 * version state and all facade registrations. ActiveSocket reopens the game-server socket and
 * reattaches broadcast and reconnect handling before running its callback.
 */
using System.Collections.Generic;
using SELSAVIO;
using SELSAVIO.I18N;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using GKServer;
using UnityEngine.SceneManagement;

/// <summary>
/// RTS game socket handle class.
/// </summary>
public sealed class NetRTS
{
	/// <summary>
	/// CLEAR_USER_INFO is handled in both handlers; BAN_USER_MSG_ID and PAY_BUILDING_NOT_ENOUGH are
	/// special only in HandleSvrCode.
	/// </summary>
	private const int BAN_USER_MSG_ID = 10004;
	private const int CLEAR_USER_INFO = 20064;
	private const int PAY_BUILDING_NOT_ENOUGH = 13053;
	/// <summary>
	/// Every member is static, so nothing needs an instance.
	/// </summary>
	public NetRTS()
	{

	}

	public static void HandleSvrCode(int code, string reason) {
		switch (code) {
		case BAN_USER_MSG_ID:
			PlayerProxy.Instance.ShowSilence();
			break;
		case CLEAR_USER_INFO :
			GKAlert.Show(I18n.T("net.error.connect"),
				I18n.T("common.warning"), GKClient.ALERT_LEVEL.ERROR, 2,
				I18n.T("common.try.again"), delegate() {
					// Stored account info is reset before the restart, so the restarted game
					// begins without it.
					AccountProxy.ResetAccountInfo();
					RestartGame();
				});
			break;
		case PAY_BUILDING_NOT_ENOUGH:
			GKAlert.Show(I18n.T("alert.notice.paybuilding.time.notenough"),
				I18n.T("common.notice"), GKClient.ALERT_LEVEL.NOTICE, 6, I18n.T("common.confirm"), delegate() {
					Utils.ShowSecondBuildingJob();
				}, delegate() {
				}, I18n.T("common.cancel"));
			break;
		default:
			Dictionary<string,object> param = new Dictionary<string,object>{
				{"errorcode", code}
			};
			// A reason that is itself a known translation key is shown translated. Otherwise the
			// generic server error text is shown with the code filled in through "errorcode"; for
			// example, code 500 with an unknown reason shows the generic message carrying 500.
			string msg = I18n.Contain(reason) ? I18n.T(reason) : I18n.T("alert.server.error.message", param);
			GKAlert.Show(msg);
			break;
		}
	}

	public static void HandleLoadingSvrCode(int code, string reason) {
		switch (code) {
		case CLEAR_USER_INFO :
		ShowLoadingAlert(I18n.T("common.warning"), I18n.T("net.error.connect"), 2,
					         I18n.T("common.try.again"), delegate() {
						         AccountProxy.ResetAccountInfo();
						         // The loading error view is hidden through
						         // "hide_start_up_net_error" before the restart begins.
						         Facade.Instance.SendNotification(new NetErrorNotication("hide_start_up_net_error"));
						         RestartGame();
					         });
			break;
		default:
			// Any other loading-time code is treated as fatal: reason goes straight to I18n.T
			// without the Contain check, and the confirm action quits the application.
			ShowLoadingAlert(I18n.T("common.warning"), I18n.T(reason), 2,
				I18n.T("common.quit.game"), delegate() {
					UnityEngine.Application.Quit();
				});
			break;
		}
	}

	public static void ShowLoadingAlert(string title = "Alert", string desc = "",
	                             int flag = 2, string confirmLabel = "",
	                             System.Action confirmCallback = null, System.Action cancelCallback = null, string cancelLabel = "") {

		// Nothing is displayed here; the alert details travel inside a NetErrorNotication, and
		// whichever handler receives it decides how they appear.
		Facade.Instance.SendNotification(new NetErrorNotication(new AlertInfo(title, desc, flag,
			confirmLabel, confirmCallback, cancelCallback, cancelLabel)));
	}

	public static void RestartGame() {
		// Without a mode, LoadScene replaces the loaded scenes and completes on a later frame, so
		// the teardown below runs first. Afterwards no mediator, command or proxy stays registered
		// on the facade.
		SceneManager.LoadScene("Loading");
		Settings.InitDone = false;
		GKNet.Instance.CloseAll(); 
		GKPlatform.Instance.RestartGameHandler();
		SoundManager.Instance.StopAllSound();
		VersionSystem.Instance.Clear();
		Facade.Instance.RemoveAllMediator();
		Facade.Instance.RemoveAllCommand();
		Facade.Instance.RemoveAllProxy();
	}

	public static void ActiveSocket(System.Action Callback) {
		SocketProxy.Instance.ShowScreenIndicator();
		// This handler runs when Open invokes it. The broadcast listener is attached before the
		// reconnect request, and Callback is called without waiting for the reconnect reply.
		GKNet.Instance.Open<Dictionary<string,string>>(NetAPI.GAME_SERVER, delegate(Dictionary<string,string> payload) {
			NetProxy.Instance.ReceiveServerBroadCast (NetAPI.GAME_SERVER);
			NetProxy.Instance.ReconnectGameServer(delegate() {
				SocketProxy.Instance.ReStartScreenIndicator();
				NetIndicatorManager.Instance.Clear();
			});
			Callback();
		});
	}

}
