using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using SELSAVIO.MVC;

/// <summary>
/// The window layer: opens a content in a window by its id and closes it again. A content comes
/// from the prefabs listed in contents, else it is built from the class carrying its ContentID,
/// with a child for each GameObject or component field the class names.
/// </summary>
[Register(typeof(GKFrameMediator))]
[RequireComponent(typeof(__RegisterMediator))]
public class GKFrame : MonoBehaviour
{
	public List<GKContent> contents = new List<GKContent>();

	Dictionary<string, GKWindow> windows = new Dictionary<string, GKWindow>();
	static Dictionary<string, Type> contentTypes;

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
		GameObject go = new GameObject(id);
		go.transform.parent = transform;
		window = go.AddComponent<GKWindow>();
		window.id = id;
		window.styleId = styleId;
		windows[id] = window;
		GKContent content = CreateContent(contentId, go.transform, contents, window);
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

	/// <summary>A content of the id under parent: a copy of a matching prefab, or a new build of its class.
	/// Its window is set before it wakes.</summary>
	public static GKContent CreateContent(string contentId, Transform parent, List<GKContent> prefabs, GKWindow window)
	{
		GKContent prefab = prefabs == null ? null : prefabs.Find(c => c != null && ContentIdOf(c.GetType()) == contentId);
		GameObject go;
		if (prefab != null)
		{
			bool active = prefab.gameObject.activeSelf;
			prefab.gameObject.SetActive(false);
			go = (Instantiate(prefab) as GKContent).gameObject;
			prefab.gameObject.SetActive(active);
		}
		else
		{
			Type type = ContentType(contentId);
			if (type == null)
			{
				Debug.LogWarning("No content with id " + contentId);
				return null;
			}
			go = new GameObject(contentId);
			go.SetActive(false);
			Build(go, type, 0);
		}
		go.transform.parent = parent;
		GKContent content = go.GetComponent<GKContent>();
		content.window = window;
		go.SetActive(true);
		return content;
	}

	static Type ContentType(string contentId)
	{
		if (contentTypes == null)
		{
			contentTypes = new Dictionary<string, Type>();
			foreach (Assembly assembly in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type[] types;
				try { types = assembly.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types; }
				foreach (Type t in types)
				{
					string id = t == null || !typeof(GKContent).IsAssignableFrom(t) ? null : ContentIdOf(t);
					if (id != null) contentTypes[id] = t;
				}
			}
		}
		Type type;
		contentTypes.TryGetValue(contentId, out type);
		return type;
	}

	/// <summary>Adds the component to go, and for each of its public GameObject/component fields a child named
	/// after the field (game classes get their own fields' children, two levels deep).</summary>
	public static Component Build(GameObject go, Type type, int depth = 0)
	{
		Component component = go.GetComponent(type) ?? go.AddComponent(type);
		foreach (FieldInfo field in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type ft = field.FieldType;
			bool isObject = ft == typeof(GameObject) || ft == typeof(Transform);
			if (field.GetValue(component) != null || !(isObject || typeof(Component).IsAssignableFrom(ft)) || ft.IsAbstract || ft == typeof(GKWindow))
			{
				continue;
			}
			GameObject child = new GameObject(field.Name);
			child.transform.parent = go.transform;
			// List item templates stay hidden; the list shows copies.
			if (typeof(ViewListItem).IsAssignableFrom(ft)) child.SetActive(false);
			if (ft == typeof(GameObject)) field.SetValue(component, child);
			else if (ft == typeof(Transform)) field.SetValue(component, child.transform);
			else if (depth < 2 && ft.Assembly == typeof(GKFrame).Assembly) field.SetValue(component, Build(child, ft, depth + 1));
			else field.SetValue(component, child.AddComponent(ft));
		}
		return component;
	}
}
