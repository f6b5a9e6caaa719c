using UnityEngine;
using SELSAVIO;

/// <summary>
/// Base of the items a GKListView shows and reuses; the list sets index, data and position.
/// </summary>
public class ViewListItem : MonoBehaviour, IListItem
{
	public float width = 100f;
	public float height = 100f;

	bool isChecked;
	bool isEditing;

	public ListContent listContent { get; set; }
	public object Data { get; set; }
	public int ItemIndex { get; set; }
	public GKListView ListView { get; set; }
	public virtual float Width { get { return width; } }
	public virtual float Height { get { return height; } }

	/// <summary>Items of one type share a reuse pool; the class name by default.</summary>
	public virtual string Type { get { return GetType().Name; } }

	public bool Visible
	{
		get { return gameObject.activeSelf; }
		set { gameObject.SetActive(value); }
	}

	public Vector3 Position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	/// <summary>Called once when the list makes the item from its template.</summary>
	public virtual void initUI()
	{
	}

	public bool IsChecked()
	{
		return isChecked;
	}

	public void EnterEditMod(bool needAnimation = true)
	{
		isEditing = true;
	}

	public void QuitEditMod(bool needAnimation = true)
	{
		isEditing = false;
		isChecked = false;
	}

	public void OnCheck(bool isChecked)
	{
		if (isEditing)
		{
			this.isChecked = isChecked;
		}
	}
}
