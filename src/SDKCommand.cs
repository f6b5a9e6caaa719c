/*
 * Handles platform login in two passes of the same command. Under any name except
 * "SDK_LOGIN_SUCCESS", it registers the platform, maps that name back to itself and starts login.
 * On success it connects to the test or live server and drops the mapping; on failure it sends a
 * disconnect error.
 */
using SELSAVIO.MVC;
using SELSAVIO.I18N;

public class SDKCommand : SimpleCommand
{

	/// <summary>
	/// Execute this Command
	/// </summary>
	/// <param name="notification">Notification.</param>
	public override void Execute(INotification notification)
	{

		switch (notification.Name)
		{
			case "SDK_LOGIN_SUCCESS":
				SDKNotification sdkNotification = notification as SDKNotification;
				NetProxy netProxy = Facade.RetrieveProxy("NetProxy") as NetProxy;
				if (sdkNotification.result)
				{


					// GKVersion.IsDev chooses between the test and live server lines.
					if (GKVersion.IsDev) {
						netProxy.ConnectServer(NetAPI.LINE_TEST_SERVER);
					}
					else {
						netProxy.ConnectServer(NetAPI.LINE_SERVER);
					}

					// The mapping is removed only after a successful result; a failed result keeps
					// it registered.
					Facade.RemoveCommand("SDK_LOGIN_SUCCESS");
				 }
				else
				{
					SendNotification(new NetErrorNotication(null, SELSAVIO.Net.GKWebSocketErrors.NetDisconnect));
				}
				break;
			default:
				GKPlatform.Instance.RegisterPlatform();
				// Mapped before Login, so the success notification already has a handler when the
				// platform reports back.
				Facade.RegisterCommand("SDK_LOGIN_SUCCESS", typeof(SDKCommand));
				GKPlatform.Instance.Login();
				break;
		}
	}
	}
