using System;
using System.Collections.Generic;
using GKServer;
using SELSAVIO.MVC;
using SELSAVIO.Net;
using UnityEngine;

/// <summary>A notification that carries only its name.</summary>
public class DefaultNotication : Notification
{
	public DefaultNotication(string name) : base(name) { }
}

/// <summary>Starts the cloud transition; callback runs when it has covered the screen.</summary>
public class CloudNotication : Notification
{
	public Action callback;

	public CloudNotication(string name, Action callback) : base(name)
	{
		this.callback = callback;
	}
}

/// <summary>Asks the frame to open window id showing content contentId with data, in style styleId.</summary>
public class ShowFrameNotication : Notification
{
	public const string NAME = "showFrameNotification";
	public string id;
	public string contentId;
	public object data;
	public string styleId;

	public ShowFrameNotication(string id, string contentId, object data, string styleId) : base(NAME)
	{
		this.id = id;
		this.contentId = contentId;
		this.data = data;
		this.styleId = styleId;
	}
}

public class HideFrameNotication : Notification
{
	public const string NAME = "hideFrameNotification";
	public string id;

	public HideFrameNotication(string id) : base(NAME)
	{
		this.id = id;
	}
}

public class IAPCompletedNotication : Notification
{
	public int iapId;

	public IAPCompletedNotication(string name, int iapId) : base(name)
	{
		this.iapId = iapId;
	}
}

/// <summary>Loading progress: percent 0..100 and the step's name.</summary>
public class LoadingNotication : Notification
{
	public const string NAME = "loadingNotification";
	public int percent;
	public string step;

	public LoadingNotication(int percent, string step) : base(NAME)
	{
		this.percent = percent;
		this.step = step;
	}
}

/// <summary>
/// A network error (error, with sender and data) or an alert to show on the loading screen (alertInfo),
/// both under NAME; the string form sends a bare notification of that name.
/// </summary>
public class NetErrorNotication : Notification
{
	public const string NAME = "netErrorNotification";
	public object sender;
	public GKWebSocketErrors error;
	public object data;
	public AlertInfo alertInfo;

	public NetErrorNotication(object sender, GKWebSocketErrors error, object data = null) : base(NAME)
	{
		this.sender = sender;
		this.error = error;
		this.data = data;
	}

	public NetErrorNotication(string name) : base(name) { }

	public NetErrorNotication(AlertInfo info) : base(NAME)
	{
		alertInfo = info;
	}
}

/// <summary>Plays the reward flight from flyPos: rewards as received, changes = item id → amount gained (may be null).</summary>
public class OpenRewardsEffectNotication : Notification
{
	public const string NAME = "playRewardsEffect";
	public Vector3 flyPos;
	public ApiReceiveRewardsVO rewards;
	public Dictionary<string, int> changes;

	public OpenRewardsEffectNotication(Vector3 flyPos, ApiReceiveRewardsVO rewards, Dictionary<string, int> changes) : base(NAME)
	{
		this.flyPos = flyPos;
		this.rewards = rewards;
		this.changes = changes;
	}
}

public class PushNoticeNotication : Notification
{
	public const string PUSH_NOTICE = "pushNoticeNotification";

	public PushNoticeNotication() : base(PUSH_NOTICE) { }
}

/// <summary>Shows, hides or restarts the full-screen net indicator.</summary>
public class ScreenIndicatorNotification : Notification
{
	public bool isCount;
	public int condition = -1;

	public ScreenIndicatorNotification(string name, bool isCount) : base(name)
	{
		this.isCount = isCount;
	}

	public ScreenIndicatorNotification(string name, int condition) : base(name)
	{
		this.condition = condition;
	}
}

/// <summary>The platform sign-in result.</summary>
public class SDKNotification : Notification
{
	public const string NAME = "SDK_LOGIN_SUCCESS";
	public bool result;

	public SDKNotification(bool result) : base(NAME)
	{
		this.result = result;
	}
}

/// <summary>Shows the map at a cell.</summary>
public class SearchMapNotification : Notification
{
	public int localX;
	public int localY;
	public bool isShowMenu;
	public bool fromUI;
	public Action callback;

	public SearchMapNotification(string name, int localX, int localY, bool isShowMenu, bool fromUI, Action callback) : base(name)
	{
		this.localX = localX;
		this.localY = localY;
		this.isShowMenu = isShowMenu;
		this.fromUI = fromUI;
		this.callback = callback;
	}
}

public class UpdateMapNotication : Notification
{
	public UpdateMapNotication(string name) : base(name) { }
}

/// <summary>What an alert window shows: title, text, buttons (flag) and the callbacks of its buttons.</summary>
public class AlertInfo
{
	public string title;
	public string desc;
	public int flag;
	public string confirmLabel;
	public Action confirmCallback;
	public Action cancelCallback;
	public string cancelLabel;
	public GKClient.ALERT_LEVEL level = GKClient.ALERT_LEVEL.NOTICE;
	public NGUIText.Alignment alignment = NGUIText.Alignment.Center;

	public AlertInfo(string title, string desc, int flag, string confirmLabel, Action confirmCallback, Action cancelCallback, string cancelLabel)
	{
		this.title = title;
		this.desc = desc;
		this.flag = flag;
		this.confirmLabel = confirmLabel;
		this.confirmCallback = confirmCallback;
		this.cancelCallback = cancelCallback;
		this.cancelLabel = cancelLabel;
	}
}
