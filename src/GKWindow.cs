using UnityEngine;

/// <summary>
/// One open window of the frame: holds its id, its content and the click on its dimmed mask.
/// </summary>
public class GKWindow : MonoBehaviour
{
	public string id;
	public string styleId;
	public UILabel titleLabel;
	public GKContent content;

	bool maskClickClose = true;

	/// <summary>Whether a click on the mask behind the window closes it.</summary>
	public void ChangeMaskClickEvent(bool enable)
	{
		maskClickClose = enable;
	}

	public void OnClickMask()
	{
		if (maskClickClose)
		{
			GKFrameManager.Instance.Hide(id);
		}
	}

	public void SetTitle(string title)
	{
		if (titleLabel != null)
		{
			titleLabel.text = title;
		}
	}
}
