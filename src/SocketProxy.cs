/*
 * Turns device reachability and socket state into screen-indicator and network-error
 * notifications.
 */
using UnityEngine;
using SELSAVIO.Net;
using GKClient;
using SELSAVIO.MVC;
using GKServer;

using LitJson;
/// <summary>
/// 网络代理，管理服务器通信．
/// </summary>
public class SocketProxy : Proxy {

	public const string NAME = "SocketProxy";
	/// <summary>
	/// Set once a missing socket has been reported, making CheckNetSignal do nothing so the close
	/// error is sent once; only OnRemove clears it.
	/// </summary>
	private bool ignore=false;


	public SocketProxy() : base(NAME) {}
	
	/// <summary>Called when the proxy instance is registered</summary>
	public override void OnRegister() {}
	/// <summary>Called when the proxy instance is removed</summary>
	public override void OnRemove() {
        ignore = false;
	}
	public static SocketProxy Instance	{
		get	{ return Facade.Instance.RetrieveProxy(NAME) as SocketProxy;	}
	}

    public void CheckNetSignal()
    {
        if (ignore) { return; }

        if(Application.internetReachability==NetworkReachability.NotReachable)
        {
            // When offline, the full-screen indicator is shown without counting, unless it is
            // already up.
            if (!GKScreen.Instance.isShowFullIndicator)
            {
                ShowScreenIndicator(false);
            }
			
        }else {
            // When online, a running socket hides an indicator left on screen, and an inactive
            // socket is reported as a close error.
            if(GKScreen.Instance.isShowFullIndicator && GKNet.Instance.SocketRunning())
            {
				SendNotification(new ScreenIndicatorNotification("hide_screen_indicator",false));
            }
            if (!GKNet.Instance.SocketActive())
            {
                GKLog.PrintfWarning("Socket Empty !!!!!!!!!!!!!!!!!!!!!!!! ");
                SendNotification(new NetErrorNotication(null, GKWebSocketErrors.CLOSE, null));
                ignore = true;

            }
        }

    }

	public void ShowScreenIndicator(bool isCount=true){
		SendNotification(new ScreenIndicatorNotification("show_screen_indicator",isCount));
	}	
	
	public void ReStartScreenIndicator(int condition=-1){
		SendNotification(new ScreenIndicatorNotification("restart_screen_indicator",condition));
	}
	
}
