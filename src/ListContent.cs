using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The moving child of a GKListView that holds its items; scrolling moves this transform.
/// </summary>
public class ListContent : MonoBehaviour
{
	public List<ViewListItem> items = new List<ViewListItem>();
}
