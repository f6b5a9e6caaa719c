using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Keeps which wait indicators are showing, by key: a NetAPI id (hidden when its reply arrives) or
/// a name. An indicator given no VO, or POS SCREEN, covers the whole screen.
/// </summary>
public class NetIndicatorManager
{
	private static NetIndicatorManager instance;
	public static NetIndicatorManager Instance { get { return instance ?? (instance = new NetIndicatorManager()); } }

	private readonly Dictionary<string, NetIndicatorVO> showing = new Dictionary<string, NetIndicatorVO>();
	private readonly Dictionary<string, GameObject> custom = new Dictionary<string, GameObject>();

	public void ShowIndicator(int api, NetIndicatorVO vo)
	{
		ShowIndicator(api.ToString(), vo);
	}

	public void ShowIndicator(string key, NetIndicatorVO vo)
	{
		showing[key] = vo ?? new NetIndicatorVO();
		Toggle(showing[key], true);
	}

	public void HideIndicator(string key)
	{
		NetIndicatorVO vo;
		if (!showing.TryGetValue(key, out vo)) return;
		showing.Remove(key);
		Toggle(vo, false);
	}

	/// <summary>A screen's own indicator object, shown over root while it waits.</summary>
	public void ShowCustomIndicator(string key, GameObject root, GameObject indicator)
	{
		if (root == null || indicator == null) return;
		custom[key] = indicator;
		indicator.SetActive(true);
	}

	public void HideCustomIndicator(string key, GameObject root)
	{
		GameObject indicator;
		if (!custom.TryGetValue(key, out indicator)) return;
		custom.Remove(key);
		if (indicator != null) indicator.SetActive(false);
	}

	public void Clear()
	{
		List<NetIndicatorVO> shown = new List<NetIndicatorVO>(showing.Values);
		showing.Clear();
		foreach (NetIndicatorVO vo in shown) Toggle(vo, false);
		foreach (GameObject indicator in custom.Values) if (indicator != null) indicator.SetActive(false);
		custom.Clear();
	}

	private void Toggle(NetIndicatorVO vo, bool on)
	{
		if (vo.POS == INDICATOR_POS.CUSTOM && vo.trigger != null) vo.trigger.SetActive(on);
		bool full = false;
		foreach (NetIndicatorVO v in showing.Values) full |= v.POS == INDICATOR_POS.SCREEN;
		GKScreen.Instance.isShowFullIndicator = full;
	}
}
