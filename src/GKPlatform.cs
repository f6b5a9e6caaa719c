using System.Collections.Generic;

/// <summary>
/// The game's door to the platform SDK: every call hands on to the registered IPlatForm.
/// </summary>
public class GKPlatform
{
	private static GKPlatform m_instance;
	private IPlatForm m_platform;

	public static GKPlatform Instance {
		get {
			if (m_instance == null) {
				m_instance = new GKPlatform();
			}
			return m_instance;
		}
	}

	public IPlatForm Platform {
		get { return m_platform; }
	}

	/// <summary>OASISPlatformCaller is the only platform the game ships; each start (a restart too) signs in afresh.</summary>
	public void RegisterPlatform()
	{
		m_platform = new OASISPlatformCaller();
	}

	public void Login() { m_platform.ILoginPlatForm(); }

	public void LoginCallBack(string userInfo) { m_platform.ILoginPlatFormCallBack(userInfo); }

	public void PaymentCallBack(string info) { m_platform.IPaymentCallBack(info); }

	public void EntranceSceneHandler() { m_platform.IEntranceSceneHandler(); }

	public void RestartGameHandler() { m_platform.IRestartGameHandler(); }

	public void TrackEvent(string eventName, Dictionary<string, string> parameters) { m_platform.ITrackEvent(eventName, parameters); }

	public void TrackPaymentSuccessEvent() { m_platform.ITrackPaymentSuccessEvent(); }

	public void TrackPurchaseEvent(string contentID, string contentType, string revenue, string currency)
	{
		m_platform.ITrackPurchaseEvent(contentID, contentType, revenue, currency);
	}

	/// <summary>Sign-in arguments for the line server.</summary>
	public Dictionary<string, object> LineSvrArgs() { return m_platform.ILineSvrArgs(); }

	public void InitIAPForLogic() { m_platform.IInitIAPForLogic(); }

	public bool IsIAPInitialized() { return m_platform.IisIAPInitialized(); }

	public void BuyProductID(string productID, int iapId) { m_platform.IBuyProductID(productID, iapId); }

	public string LocalizedPriceString(string productID) { return m_platform.IlocalizedPriceString(productID); }

	public string OriginalPriceString(string productID, float percent) { return m_platform.IoriginalPriceString(productID, percent); }

	/// <summary>The platform's product id for the game's own id.</summary>
	public string GetProductID(string originID) { return m_platform.IGetProductID(originID); }
}
