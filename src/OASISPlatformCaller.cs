/*
 * Bridges the game to a native Android SDK. Static wrappers fetch the current Unity activity and
 * call static methods on one shared Java class, and the overrides implement the platform contract
 * on top of those wrappers. Login and payment results come back as JSON strings into the callback
 * methods, which parse them and raise MVC notifications. A purchase starts in IBuyProductID, which
 * stores the iap id in m_iapID so that IPaymentCallBack can later find the bought item. Tracking
 * events are built as uid dictionaries and flattened to key=value lines before they reach Java.
 */
using SELSAVIO;
using SELSAVIO.MVC;
using GKClient;
using JsonFx.Json;
using System;
using System.Collections.Generic;
using UnityEngine;

public class OASISPlatformCaller : IPlatForm
{
	/// <summary>
	/// One Java class handle shared by every static wrapper, created once when the type is first
	/// used.
	/// </summary>
	private static AndroidJavaClass oasisObj = new AndroidJavaClass("com.gkg.mwoken.android.OasisNativeLib");

	/// <summary>
	/// Iap id of the purchase in progress; set by IBuyProductID and read by IPaymentCallBack, and
	/// -1 until a purchase starts.
	/// </summary>
	private int m_iapID = -1;

	public OASISPlatformCaller()
	{
	}

	/// <summary>
	/// The wrapper fetches the Unity player's currentActivity, passes it to a static Java method,
	/// and disposes both Java references when the using blocks end; the other wrappers follow the
	/// same pattern.
	/// </summary>
	public static void OasisLogin()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("login", new object[]
				{
					androidJavaObject
				});
			}
		}
	}

	public static void OasisSetLanguage(int index)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("setLanguage", new object[]
				{
					androidJavaObject,
					index
				});
			}
		}
	}

	public static void OasisSwitchUser()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("switchUser", new object[]
				{
					androidJavaObject
				});
			}
		}
	}

	public static void OasisShowMenu(int showLocation, bool isShow)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("showMenu", new object[]
				{
					androidJavaObject,
					showLocation,
					isShow
				});
			}
		}
	}

	/// <summary>
	/// Sends only the five strings, in this order: server id, server name, server type, user name,
	/// role id.
	/// </summary>
	public static void OasisSetUserInfo(string serverID, string serverName, string serverType, string username, string roleID)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("setUserInfo", new object[]
				{
					serverID,
					serverName,
					serverType,
					username,
					roleID
				});
			}
		}
	}

	/// <summary>
	/// revenue and ext pass through unchanged; IBuyProductID supplies the product price and the iap
	/// id as text.
	/// </summary>
	public static void OasisToGoogleBillPayPage(string productID, double revenue, string ext)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("toGoogleBillPayPage", new object[]
				{
					androidJavaObject,
					productID,
					revenue,
					ext
				});
			}
		}
	}

	public static void OasisTrackEvent(string eventName, string parameter)
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("trackEvent", new object[]
				{
					androidJavaObject,
					eventName,
					parameter
				});
			}
		}
	}

	/// <summary>
	/// Calls getUserInfo with no arguments and returns its string.
	/// </summary>
	public static string OasisGetUserInfo()
	{
		string result;
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				result = OASISPlatformCaller.oasisObj.CallStatic<string>("getUserInfo", new object[0]);
			}
		}
		return result;
	}

	public static void OasisCleanGameInfo()
	{
		using (AndroidJavaClass androidJavaClass = new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			using (AndroidJavaObject androidJavaObject = androidJavaClass.GetStatic<AndroidJavaObject>("currentActivity"))
			{
				OASISPlatformCaller.oasisObj.CallStatic("cleanGameInfo", new object[]
				{
					androidJavaObject
				});
			}
		}
	}

	public static void OasisSurfaceViewSetZOrderNotTop()
	{
		using (new AndroidJavaClass(NativeInvoke.unityPlayerClassName))
		{
			OASISPlatformCaller.oasisObj.CallStatic("SurfaceViewSetZOrderNotTop", new object[0]);
		}
	}

	public override void ILoginPlatForm()
	{
		OASISPlatformCaller.OasisLogin();
	}

	public override void ISwitchUser(Action action)
	{
		OASISPlatformCaller.OasisSwitchUser();
	}

	/// <summary>
	/// parameters must not be null, since the foreach would throw. Each pair becomes one key=value
	/// line, so a dictionary holding uid 42 is sent as uid=42 followed by a newline.
	/// </summary>
	public override void ITrackEvent(string eventname, Dictionary<string, string> parameters)
	{
		string lines = string.Empty;
		foreach (KeyValuePair<string, string> pair in parameters)
		{
			lines = lines + pair.Key + "=" + pair.Value + "\n";
		}
		OASISPlatformCaller.OasisTrackEvent(eventname, lines);
	}

	public override void ITrackCastleLevelEvent(int level)
	{
		// Reports every level below 20, then only multiples of 5: 19 and 20 are sent, 21 is not,
		// and 25 is sent as castle25.
		if (level < 20 || level % 5 == 0)
		{
			Dictionary<string, string> dictionary = new Dictionary<string, string>();
			dictionary["uid"] = PlayerProxy.Instance.UserId.ToString();
			GKPlatform.Instance.TrackEvent("castle" + level, dictionary);
		}
	}

	public override void ITrackHeroLevelEvent(int level)
	{
		// Level 1 and below are never reported; above that the castle rule applies, so 2 gives
		// hero2 and 22 gives nothing.
		if (level > 1)
		{
			if (level < 20 || level % 5 == 0)
			{
				Dictionary<string, string> dictionary = new Dictionary<string, string>();
				dictionary["uid"] = PlayerProxy.Instance.UserId.ToString();
				GKPlatform.Instance.TrackEvent("hero" + level, dictionary);
			}
		}
	}

	public override void ITrackLoginGameServerEvent()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary["uid"] = PlayerProxy.Instance.UserId.ToString();
		GKPlatform.Instance.TrackEvent("login", dictionary);
	}

	public override void ITrackPaymentSuccessEvent()
	{
		Dictionary<string, string> dictionary = new Dictionary<string, string>();
		dictionary["uid"] = PlayerProxy.Instance.UserId.ToString();
		GKPlatform.Instance.TrackEvent("revenue_USD", dictionary);
	}

	/// <summary>
	/// Collects login arguments: account ids, the new-game flag, and the platform id and token
	/// stored by ILoginPlatFormCallBack.
	/// </summary>
	public override Dictionary<string, object> ILineSvrArgs()
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		int userID = AccountProxy.UserID;
		string mobileID = AccountProxy.MobileID;
		string orgMobileID = AccountProxy.OrgMobileID;
		dictionary["user_id"] = userID;
		dictionary["mobile_id"] = mobileID;
		dictionary["org_mobile_id"] = orgMobileID;
		dictionary["os_type"] = this.m_os;
		dictionary["is_new_game"] = GKPrefs.GetNewGameFlag();
		dictionary["platform"] = this.m_platform;
		dictionary["pf_id"] = this.m_platformUID;
		dictionary["pf_token"] = this.m_platformToken;
		return dictionary;
	}

	/// <summary>
	/// Sends the kingdom id as the server id, the literal all as the server type, and the account
	/// user id as the role id.
	/// </summary>
	public override void IUploadUserData()
	{
		string kid = GKGameVO.kid.ToString();
		string kingdomName = ServerProxy.Instance.GetSelfServerVO().kingdomName;
		string name = PlayerProxy.Instance.playerVO.name;
		string userID = AccountProxy.UserID.ToString();
		OASISPlatformCaller.OasisSetUserInfo(kid, kingdomName, "all", name, userID);
	}

	/// <summary>
	/// lang is a LanguageConstants index; it is translated to the native code before the call.
	/// </summary>
	public override void IChangeLanguage(int lang)
	{
		OASISPlatformCaller.OasisSetLanguage(getOASISLang(lang));
	}

	/// <summary>
	/// A login counts as successful only when both error and errorMsg are empty.
	/// </summary>
	public override void ILoginPlatFormCallBack(string userInfo)
	{
		OASIS_USER_INFO userInfoData = JsonReader.Deserialize<OASIS_USER_INFO>(userInfo);
		if (string.IsNullOrEmpty(userInfoData.error) && string.IsNullOrEmpty(userInfoData.errorMsg))
		{
			// Compares against the stored uid before overwriting it. An empty stored uid means a
			// first sign-in, and a different uid means another account. The same uid only
			// refreshes the token, with no notification.
			bool firstSignIn = string.IsNullOrEmpty(this.m_platformUID);
			bool userSwitched = !firstSignIn && this.m_platformUID != userInfoData.userID;
			this.m_platformToken = userInfoData.token;
			this.m_platform = 1;
			this.m_platformUID = userInfoData.userID;
			if (firstSignIn)
			{
				SELSAVIO.MVC.Facade.Instance.SendNotification(new SDKNotification(true));
			}
			else if (userSwitched)
			{
				SELSAVIO.MVC.Facade.Instance.SendNotification(new DefaultNotication("restart_game"));
			}
		}
		else
		{
			// A non-empty error field reports login failure through the same SDK notification,
			// with false.
			SELSAVIO.MVC.Facade.Instance.SendNotification(new SDKNotification(false));
		}
	}

	public override void IPaymentCallBack(string result)
	{
		// Completion is announced before the item lookup, so listeners hear of it even when no
		// matching item is found.
		PAYMENT_RESULT paymentResult = JsonReader.Deserialize<PAYMENT_RESULT>(result);
		if (paymentResult.status.ToLower() == "ok")
		{
			SELSAVIO.MVC.Facade.Instance.SendNotification(new IAPCompletedNotication("PURCHASE_COMPLETE", this.m_iapID));
			// Searches the regular list first and falls back to the random list; the toaster is
			// shown only if either list holds the stored iap id.
			IapVO iapVO = PaymentProxy.Instance.iapList.Find((IapVO i) => i.IapGDS.iap_id == this.m_iapID);
			if (iapVO == null)
			{
				iapVO = PaymentProxy.Instance.iapRandomList.Find((IapVO i) => i.IapGDS.iap_id == this.m_iapID);
			}
			if (iapVO != null)
			{
				Dictionary<string, object> dictionary = new Dictionary<string, object>();
				dictionary["name"] = SELSAVIO.I18N.I18n.T(iapVO.Name);
				ToasterProxy.Instance.ShowToaster(SELSAVIO.I18N.I18n.T("toaster.purchase.successfully", dictionary), "common_tanhao", 0f);
			}
			// The success event is tracked whether or not the item was found.
			GKPlatform.Instance.TrackPaymentSuccessEvent();
		}
		else
		{
			Debug.Log("Payment Failed");
		}
	}

	/// <summary>
	/// Maps a LanguageConstants index to the native language code. zh_tw, ar, fa and any
	/// out-of-range value fall to 0; for example fr (1) gives 15.
	/// </summary>
	private int getOASISLang(int lan)
	{
		int result = 0;
		switch ((LanguageConstants)lan)
		{
		case LanguageConstants.en:
			result = 10;
			break;
		case LanguageConstants.fr:
			result = 15;
			break;
		case LanguageConstants.de:
			result = 8;
			break;
		case LanguageConstants.it:
			result = 12;
			break;
		case LanguageConstants.es:
			result = 3;
			break;
		case LanguageConstants.pt:
			result = 1;
			break;
		case LanguageConstants.ru:
			result = 11;
			break;
		case LanguageConstants.ko:
			result = 16;
			break;
		case LanguageConstants.ja:
			result = 17;
			break;
		case LanguageConstants.zh_cn:
			result = 13;
			break;
		default:
			result = 0;
			break;
		}
		return result;
	}

	public override void IInitIAPForLogic()
	{
		OASISPayment.Instance.InitIAPForLogic();
	}

	public override string IlocalizedPriceString(string productID)
	{
		return OASISPayment.Instance.localizedPriceString(productID);
	}

	public override string IoriginalPriceString(string productID, float percent)
	{
		return OASISPayment.Instance.originalPriceString(productID, percent);
	}

	public override void IBuyProductID(string productID, int iap_id)
	{
		// Stored before the native call so that IPaymentCallBack can match the result to this
		// purchase.
		this.m_iapID = iap_id;
		OASISPlatformCaller.OasisToGoogleBillPayPage(productID, OASISPayment.Instance.GetProductPrice(productID), iap_id.ToString());
	}

	public override bool IisIAPInitialized()
	{
		return OASISPayment.Instance.isIAPInitialized();
	}

	/// <summary>
	/// Translates the store product id to the native product id; any id not listed yields an empty
	/// string.
	/// </summary>
	private string IapMapProductID(string ori_product_id)
	{
		switch (ori_product_id)
		{
		case "com.elvaza.rok.0.99":
			return "oas.mwoken.200.27467";
		case "com.elvaza.rok.4.99":
			return "oas.mwoken.1000.27468";
		case "com.elvaza.rok.9.99":
			return "oas.mwoken.2000.27469";
		case "com.elvaza.rok.19.99":
			return "oas.mwoken.4000.27470";
		case "com.elvaza.rok.49.99":
			return "oas.mwoken.10000.27471";
		case "com.elvaza.rok.99.99":
			return "oas.mwoken.20000.27472";
		default:
			return string.Empty;
		}
	}

	public override string IGetProductID(string OriginID)
	{
		return this.IapMapProductID(OriginID);
	}

	/// <summary>
	/// Shows the native menu at location 2; IRestartGameHandler hides it with -1 and false.
	/// </summary>
	public override void IEntranceSceneHandler()
	{
		OASISPlatformCaller.OasisShowMenu(2, true);
	}

	public override void IRestartGameHandler()
	{
		OASISPlatformCaller.OasisShowMenu(-1, false);
	}

	public override void IReceivePaymentRefresh()
	{
		NetProxy.Instance.OnReceivePaymentRefresh();
	}
}
