using System;

/// <summary>Opens the alert window; the AlertInfo it shows keeps the texts and the button callbacks.</summary>
public static class GKAlert
{
	public const string DIALOG_ID = "alert_dialog";
	public const string CONTENT_ID = "alert_content";

	/// <summary>flag picks the buttons: 2 confirm only, 6 confirm and cancel.</summary>
	public static void Show(string msg, string title = "", GKClient.ALERT_LEVEL level = GKClient.ALERT_LEVEL.NOTICE, int flag = 2,
		string confirmLabel = "", Action confirmCallback = null, Action cancelCallback = null, string cancelLabel = "",
		NGUIText.Alignment alignment = NGUIText.Alignment.Center)
	{
		AlertInfo info = new AlertInfo(title, msg, flag, confirmLabel, confirmCallback, cancelCallback, cancelLabel);
		info.level = level;
		info.alignment = alignment;
		GKFrameManager.Instance.Show(DIALOG_ID, CONTENT_ID, info);
	}
}
