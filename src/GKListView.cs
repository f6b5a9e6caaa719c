using System;
using System.Collections.Generic;
using UnityEngine;
using SELSAVIO;

/// <summary>
/// A scrolling list of reusable items laid out in a row (horizontal) or a column. The owner
/// answers numOfRows and itemForRowAtIndexPath; items of one Type are pooled for reuse.
/// </summary>
public class GKListView : MonoBehaviour
{
	public delegate IListItem ItemForRowAtIndexPathDelegate(GKListView listView, int index);
	public delegate int NumOfRowsDelegate(GKListView listView);

	public ItemForRowAtIndexPathDelegate itemForRowAtIndexPath;
	public NumOfRowsDelegate numOfRows;
	/// <summary>Called when a drag starts, and when a drag or Focus move has settled.</summary>
	public Action onListViewDragBegin;
	public Action onListViewDragFinished;

	public bool horizontal;
	public float spacing;
	/// <summary>After a drag the list settles on the nearest item.</summary>
	public bool snapToItem;

	ListContent content;
	Dictionary<string, Stack<ViewListItem>> pool = new Dictionary<string, Stack<ViewListItem>>();
	float[] offsets = new float[0];
	float scroll;
	bool moving;
	float moveFrom, moveTo, moveTime, moveElapsed;

	ListContent Content
	{
		get
		{
			if (content == null || content.transform.parent != transform)
			{
				GameObject go = new GameObject("content");
				go.transform.parent = transform;
				content = go.AddComponent<ListContent>();
			}
			return content;
		}
	}

	public int FocusedItemIndex
	{
		get
		{
			int best = 0;
			for (int i = 1; i < offsets.Length; i++)
			{
				if (Math.Abs(offsets[i] - scroll) < Math.Abs(offsets[best] - scroll))
				{
					best = i;
				}
			}
			return best;
		}
	}

	/// <summary>A pooled item of this type, or null when none is free.</summary>
	public IListItem DequeueReusableItem(string type)
	{
		Stack<ViewListItem> stack;
		if (pool.TryGetValue(type, out stack) && stack.Count > 0)
		{
			return stack.Pop();
		}
		return null;
	}

	/// <summary>A new item copied from the template and put into the list content.</summary>
	public IListItem CreateNewItem(ViewListItem template)
	{
		ViewListItem item = Instantiate(template);
		item.transform.parent = Content.transform;
		item.transform.localScale = Vector3.one;
		item.gameObject.SetActive(true);
		item.initUI();
		return item;
	}

	/// <summary>Puts every shown item back in the pool, then asks the owner for each row again.</summary>
	public void ReloadData()
	{
		ListContent c = Content;
		foreach (ViewListItem old in c.items)
		{
			if (old == null) continue;
			old.Visible = false;
			if (!pool.ContainsKey(old.Type)) pool[old.Type] = new Stack<ViewListItem>();
			pool[old.Type].Push(old);
		}
		c.items.Clear();
		int count = numOfRows != null && itemForRowAtIndexPath != null ? numOfRows(this) : 0;
		offsets = new float[count];
		float pos = 0f;
		for (int i = 0; i < count; i++)
		{
			IListItem item = itemForRowAtIndexPath(this, i);
			item.ItemIndex = i;
			item.ListView = this;
			item.listContent = c;
			item.Visible = true;
			item.Position = horizontal ? new Vector3(pos, 0f, 0f) : new Vector3(0f, -pos, 0f);
			offsets[i] = pos;
			pos += (horizontal ? item.Width : item.Height) + spacing;
			c.items.Add(item as ViewListItem);
		}
		SetScroll(scroll);
	}

	/// <summary>Scrolls back to the first item.</summary>
	public void ResetPosition()
	{
		moving = false;
		SetScroll(0f);
	}

	/// <summary>Scrolls so that the item is first in view, over time seconds. An immediate
	/// jump does not call onListViewDragFinished (the caller updates itself).</summary>
	public void Focus(int index, float time, bool immediately = false)
	{
		if (offsets.Length == 0) return;
		index = Mathf.Clamp(index, 0, offsets.Length - 1);
		if (immediately || time <= 0f)
		{
			moving = false;
			SetScroll(offsets[index]);
			if (!immediately && onListViewDragFinished != null) onListViewDragFinished();
			return;
		}
		moveFrom = scroll;
		moveTo = offsets[index];
		moveTime = time;
		moveElapsed = 0f;
		moving = true;
	}

	void Update()
	{
		if (!moving) return;
		moveElapsed += Time.deltaTime;
		float t = moveElapsed >= moveTime ? 1f : moveElapsed / moveTime;
		SetScroll(moveFrom + (moveTo - moveFrom) * t);
		if (t >= 1f)
		{
			moving = false;
			if (onListViewDragFinished != null) onListViewDragFinished();
		}
	}

	// NGUI drag events from the list's collider.
	public void OnDragStart()
	{
		moving = false;
		if (onListViewDragBegin != null) onListViewDragBegin();
	}

	public void OnDrag(Vector2 delta)
	{
		SetScroll(scroll - (horizontal ? delta.x : -delta.y));
	}

	public void OnDragEnd()
	{
		if (snapToItem && offsets.Length > 0)
		{
			Focus(FocusedItemIndex, 0.2f);
		}
		else if (onListViewDragFinished != null)
		{
			onListViewDragFinished();
		}
	}

	void SetScroll(float value)
	{
		float max = offsets.Length > 0 ? offsets[offsets.Length - 1] : 0f;
		scroll = Mathf.Clamp(value, 0f, max);
		Content.transform.localPosition = horizontal ? new Vector3(-scroll, 0f, 0f) : new Vector3(0f, scroll, 0f);
	}
}
