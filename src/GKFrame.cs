using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO.MVC;

/// <summary>
/// The window layer: opens a content in a window by its id and closes it again. The window and
/// each content are copies of their prefabs in Resources/UI (the window's is "window", a
/// content's is its id).
/// </summary>
[Register(typeof(GKFrameMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class GKFrame : MonoBehaviour
{
	public const string PREFAB_PATH = "UI/";

	Dictionary<string, GKWindow> windows = new Dictionary<string, GKWindow>();

	public bool HaveOpenWindows
	{
		get { return windows.Count > 0; }
	}

	/// <summary>Opens contentId in window id; an open window of the same id and content is reused.</summary>
	public void Show(string id, string contentId, object data, string styleId)
	{
		GKWindow window;
		if (windows.TryGetValue(id, out window) && window != null && window.content != null && ContentIdOf(window.content.GetType()) == contentId)
		{
			window.content.Open(data);
			return;
		}
		Hide(id);
		window = Instantiate(Resources.Load<GameObject>(PREFAB_PATH + "window")).GetComponent<GKWindow>();
		window.name = id;
		window.transform.parent = transform;
		window.id = id;
		window.styleId = styleId;
		windows[id] = window;
		GKContent content = CreateContent(contentId, window.transform, window);
		if (content == null)
		{
			Hide(id);
			return;
		}
		window.content = content;
		content.Open(data);
	}

	public void Hide(string id)
	{
		GKWindow window;
		if (windows.TryGetValue(id, out window))
		{
			windows.Remove(id);
			if (window != null)
			{
				Destroy(window.gameObject);
			}
		}
	}

	public static string ContentIdOf(Type type)
	{
		ContentIDAttribute attr = (ContentIDAttribute)Attribute.GetCustomAttribute(type, typeof(ContentIDAttribute), false);
		return attr == null ? null : attr.ContentID;
	}

	/// <summary>A copy of the content's prefab under parent. Its window is set before it wakes.</summary>
	public static GKContent CreateContent(string contentId, Transform parent, GKWindow window)
	{
		GameObject prefab = Resources.Load<GameObject>(PREFAB_PATH + contentId);
		if (prefab == null)
		{
			Debug.LogWarning("No content with id " + contentId);
			return null;
		}
		bool active = prefab.activeSelf;
		prefab.SetActive(false);
		GameObject go = Instantiate(prefab);
		prefab.SetActive(active);
		go.name = contentId;
		go.transform.parent = parent;
		GKContent content = go.GetComponent<GKContent>();
		content.window = window;
		go.SetActive(true);
		return content;
	}
}
