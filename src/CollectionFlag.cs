using System;
using UnityEngine;

/// <summary>
/// The flag over a city building whose resources can be collected; touching it collects once.
/// </summary>
public class CollectionFlag : MonoBehaviour
{
	public Action onCollect;

	public void OnCollection()
	{
		if (!gameObject.activeSelf) return;
		gameObject.SetActive(false);
		if (onCollect != null)
		{
			onCollect();
		}
	}
}
