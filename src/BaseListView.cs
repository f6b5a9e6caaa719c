using SELSAVIO;

/// <summary>
/// A content whose body is a GKListView of copies of one item template; subclasses give the row
/// count and fill each item.
/// </summary>
public class BaseListView : GKContent
{
	public GKListView listView;
	public ViewListItem tempItem;

	/// <summary>Set by subclasses that keep their own first-time setup.</summary>
	protected bool isInitUI;
	/// <summary>The list settles on the nearest item after a drag.</summary>
	protected bool isFocusItem;

	public virtual void Awake()
	{
		if (tempItem != null)
		{
			tempItem.gameObject.SetActive(false);
		}
		initUI();
	}

	/// <summary>Binds the list to this view; safe to call again.</summary>
	public virtual void initUI()
	{
		listView.numOfRows = GetTotalNum;
		listView.itemForRowAtIndexPath = GetItem;
		listView.snapToItem = isFocusItem;
	}

	IListItem GetItem(GKListView list, int index)
	{
		return ItemForRowAtIndexPath(list, index);
	}

	/// <summary>A pooled item of the template's type, or a new copy of the template.</summary>
	public virtual ViewListItem ItemForRowAtIndexPath(GKListView listView, int index)
	{
		ViewListItem item = (ViewListItem)listView.DequeueReusableItem(tempItem.Type);
		if (item == null)
		{
			item = (ViewListItem)listView.CreateNewItem(tempItem);
		}
		return item;
	}

	protected virtual int GetTotalNum(GKListView listView)
	{
		return 0;
	}

	/// <summary>Subclasses clear their rows after this; the list goes back to its start.</summary>
	public virtual void clearData()
	{
		listView.ResetPosition();
	}

	public virtual void OnDestroy()
	{
		if (listView != null)
		{
			listView.numOfRows = null;
			listView.itemForRowAtIndexPath = null;
		}
	}
}
