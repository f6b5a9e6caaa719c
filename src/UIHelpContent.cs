using System;
using UnityEngine;

/// <summary>
/// A help panel with a title and a text; its close button hides it through the onClose callback.
/// </summary>
public class UIHelpContent : MonoBehaviour
{
	public UILabel titleLabel;
	public UILabel contentLabel;

	Action onClose;
	bool hideOnClick;

	/// <summary>hideOnClick: a click anywhere on the panel closes it, not only its close button.</summary>
	public void SetAttr(string title, string content, Action onClose, bool hideOnClick)
	{
		titleLabel.text = title;
		contentLabel.text = content;
		this.onClose = onClose;
		this.hideOnClick = hideOnClick;
	}

	public void Show()
	{
		gameObject.SetActive(true);
	}

	public void Hide()
	{
		gameObject.SetActive(false);
	}

	public void OnClickClose()
	{
		if (onClose != null)
		{
			onClose();
		}
		else
		{
			Hide();
		}
	}

	// NGUI click on the panel's collider.
	void OnClick()
	{
		if (hideOnClick)
		{
			OnClickClose();
		}
	}
}
