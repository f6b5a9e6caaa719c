using UnityEngine;

/// <summary>
/// A small window above the frame's windows that shows one content at a time.
/// </summary>
public class QuickWindow : MonoBehaviour
{
	static QuickWindow _instance;

	public GKContent content;

	/// <summary>The scene's quick window, or a new one when the scene has none.</summary>
	public static QuickWindow instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new GameObject("QuickWindow").AddComponent<QuickWindow>();
			}
			return _instance;
		}
	}

	void Awake()
	{
		_instance = this;
	}

	public void Show(string contentId, object data)
	{
		Hide();
		content = GKFrame.CreateContent(contentId, transform, null);
		if (content != null)
		{
			content.Open(data);
		}
	}

	public void Hide()
	{
		if (content != null)
		{
			Destroy(content.gameObject);
		}
		content = null;
	}
}
