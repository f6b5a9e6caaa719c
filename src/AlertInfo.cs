using System;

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
