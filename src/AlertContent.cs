using SELSAVIO.I18N;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// The alert window's content: shows an AlertInfo's title and text and the buttons its flag asks
/// for (2 confirm, 4 cancel); each button runs its callback and closes the window.
/// </summary>
[ContentID(GKAlert.CONTENT_ID)]
public class AlertContent : GKContent
{
	public const int FLAG_CONFIRM = 2;
	public const int FLAG_CANCEL = 4;

	public UILabel titleLabel;
	public UILabel descLabel;
	public GameObject confirmButton;
	public UILabel confirmLabel;
	public GameObject cancelButton;
	public UILabel cancelLabel;

	AlertInfo info;

	public override void Open(object data)
	{
		info = (AlertInfo)data;
		titleLabel.text = info.title;
		descLabel.text = info.desc;
		confirmButton.SetActive((info.flag & FLAG_CONFIRM) != 0);
		confirmLabel.text = string.IsNullOrEmpty(info.confirmLabel) ? I18n.T("common.confirm") : info.confirmLabel;
		cancelButton.SetActive((info.flag & FLAG_CANCEL) != 0);
		cancelLabel.text = string.IsNullOrEmpty(info.cancelLabel) ? I18n.T("common.cancel") : info.cancelLabel;
	}

	public void OnClickConfirm()
	{
		Close(info.confirmCallback);
	}

	public void OnClickCancel()
	{
		Close(info.cancelCallback);
	}

	void Close(System.Action callback)
	{
		GKFrameManager.Instance.Hide(window.id);
		if (callback != null)
		{
			callback();
		}
	}
}
