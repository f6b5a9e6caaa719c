using System.Collections.Generic;
using SELSAVIO.MVC;
using UnityEngine;

/// <summary>
/// Flies each rewarded item's icon with its count from the notification's position to the
/// chrome's store button. The counts are the changes when given, else the rewards' inventory.
/// </summary>
public class CollectRewardsEffectCommand : SimpleCommand
{
	public override void Execute(INotification notification)
	{
		OpenRewardsEffectNotication noti = notification as OpenRewardsEffectNotication;
		Dictionary<string, int> items = noti.changes ?? (noti.rewards == null ? null : noti.rewards.inventory);
		if (items == null)
			return;
		Vector3 target = MainGame.Instance.chrome.bottomRight.transform.Find("Store").position;
		ItemProxy proxy = ItemProxy.Instance;
		foreach (KeyValuePair<string, int> kv in items)
		{
			if (kv.Value <= 0)
				continue;
			Texture2D texture = null;
			string icon = proxy.getItemIconName(int.Parse(kv.Key));
			if (!string.IsNullOrEmpty(icon))
				proxy.loadItemIconTexture2D(proxy.getItemIconPath(icon), delegate(Texture2D tex) { texture = tex; });
			Utils.collectionItems(noti.flyPos, target, texture, kv.Value, 7f);
		}
	}
}
